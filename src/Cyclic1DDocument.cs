/*
 * Keeps all settings and results of one soil-column model in a single object. The constructor
 * fills in the version text and the analysis, motion, damping and Newmark defaults. It also fills
 * ten identical default layer slots for each of the clay, sand and liquefaction material groups,
 * plus the permeability triples. Every value is a public get/set property with no checks, so any
 * array can be replaced and its length is then whatever was assigned. Two readers load two-column
 * numeric text that follows a "DataSet:" marker line into arrays the caller supplies, and
 * niceRange turns a data span into rounded axis limits; none of these three methods reads or
 * writes the properties.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using System.Diagnostics;

namespace Cyclic1D
{
    public class Cyclic1DDocument  
    {
        public Cyclic1DDocument()
        {   
            // public member
            // version
            m_intVersion = 9;
            // get this version number
            System.Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            m_strVersion = ver.ToString().Substring(0, ver.ToString().LastIndexOf('.'));
            // clay
            int arrayLength = 10;
            // Every material array gets ten slots, and the loop below fills all ten, so indexes
            // into these arrays must stay in 0..9 unless another array is assigned.
            m_userClayMassDensity = new double[arrayLength];
            m_userClayShearModulus = new double[arrayLength];
            m_userClayShearStrength = new double[arrayLength];
            m_userClayShearWaveVelocity = new double[arrayLength];
            m_userClayRmax = new double[arrayLength];
            m_userClayK0 = new double[arrayLength];
            m_userClayNYS = new int[arrayLength];
            // sand
            m_userSandCohesion = new double[arrayLength];
            m_userSandFriction = new double[arrayLength];
            m_userSandMass = new double[arrayLength];
            m_userSandNYS = new int[arrayLength];
            m_userSandpCoeff = new double[arrayLength];
            m_userSandRmax = new double[arrayLength];
            m_userSandrefP = new double[arrayLength];
            m_userSandVs = new double[arrayLength];
            m_userSandGmax = new double[arrayLength];
            m_userSandK0 = new double[arrayLength];
            // liq
            m_userLiqCohesion = new double[arrayLength];
            m_userLiqFriction = new double[arrayLength];
            m_userLiqMass = new double[arrayLength];
            m_userLiqNYS = new int[arrayLength];
            m_userLiqpCoeff = new double[arrayLength];
            m_userLiqRmax = new double[arrayLength];
            m_userLiqrefP = new double[arrayLength];
            m_userLiqVs = new double[arrayLength];
            m_userLiqGmax = new double[arrayLength];
            m_userLiqK0 = new double[arrayLength];
            m_userLiqDilation = new double[arrayLength];
            m_userLiqC1 = new double[arrayLength];
            m_userLiqC2 = new double[arrayLength];
            m_userLiqD1 = new double[arrayLength];
            m_userLiqD2 = new double[arrayLength];
            m_userLiqL1 = new double[arrayLength];
            m_userLiqPerm = new double[arrayLength];

            // output data
            m_dbParam = new double[10000];
            // perm
            m_userPerm = new double[12];
            //liq
            version = "beta_201";
            // initialize
            for (int k = 0; k < 10000; k++)
            {
                m_dbParam[k] = 0.0;
            }
            m_isGoodFileName = false;
            m_soilColumnHeight = 10;
            m_numElements = 0;
            m_waterTableDepth = 0;
            m_inclination = 0;
            m_bedrock = 0;
            m_motion = 0;
            m_frequency = 1.0F;
            m_ncycle = 10;
            m_scale = 1.0F;
            m_timestep = 0.01;
            m_value1 = "";
            m_value2 = "";
            m_value3 = "";
            m_value4 = "";
            // Of the 45 input strings, m_value5 is the only one with a non-empty default.
            m_value5 = "1-10";
            m_value6 = "";
            m_value7 = "";
            m_value8 = "";
            m_value9 = "";
            m_value10 = "";
            m_value11 = "";
            m_value12 = "";
            m_value13 = "";
            m_value14 = "";
            m_value15 = "";
            m_value16 = "";
            m_value17 = "";
            m_value18 = "";
            m_value19 = "";
            m_value20 = "";
            m_value21 = "";
            m_value22 = "";
            m_value23 = "";
            m_value24 = "";
            m_value25 = "";
            m_value26 = "";
            m_value27 = "";
            m_value28 = "";
            m_value29 = "";
            m_value30 = "";
            m_value31 = "";
            m_value32 = "";
            m_value33 = "";
            m_value34 = "";
            m_value35 = "";
            m_value36 = "";
            m_value37 = "";
            m_value38 = "";
            m_value39 = "";
            m_value40 = "";
            m_value41 = "";
            m_value42 = "";
            m_value43 = "";
            m_value44 = "";
            m_value45 = "";
            m_strUserMotionFileName = "";
            // The motion summary values are kept as text and start as "0", while the motion file
            // name starts empty.
            m_strUserMotionMaximum = "0";
            m_strUserMotionMaxTime = "0";
            m_strUserMotionMinimum = "0";
            m_strUserMotionMinTime = "0";
            m_UserMotionnumPoints = 0;
            m_strUserMotionEnding = "0";
            m_strUserMotionEndTime = "0";
            m_strUserMotionStarting = "0";
            m_strUserMotionStartTime = "0";
            m_UserMotionnstep = 0;
            m_UserRockMassDensity = 0.0;
            m_UserRockShearWaveVelocity = 0.0;
            m_UserRockAsBottom = false;
            // Both damping ratios are given in percent, so 2 means 2%.
            m_dampingratio1 = 2; //2%
            m_dampingratio2 = 2; //2%
            m_frequency1 = 1.0; //hz
            m_frequency2 = 6; //hz
            // These match the standard Rayleigh coefficients a_m = 2ζω1ω2/(ω1+ω2) and a_k =
            // 2ζ/(ω1+ω2), with ζ = 0.02 and ω = 2πf at 1 Hz and 6 Hz: ω1 ≈ 6.283 and ω2 ≈ 37.70
            // give about 0.2154 and 0.00090946.
            m_am = 0.21542;
            m_ak = 0.00090946;
            m_byDampingRatios = true;
            m_Beta = 0.55;
            // Derived from m_Beta, so it must be computed after m_Beta is set: (0.55 + 0.5)² / 4 =
            // 1.1025 / 4 = 0.275625.
            m_Gamma = (m_Beta + 0.5) * (m_Beta + 0.5) / 4;
            m_Tolerance = 0.00001;
            m_AnalysisStep = 0.01;
            m_intMassMatrixType = 0;
            m_plasticAnalysis = true;

            int i;
            // All ten layer slots get the same defaults.
            for (i = 0; i < arrayLength; i++)
            {
                // clay
                m_userClayMassDensity[i] = 1800;
                m_userClayShearWaveVelocity[i] = 300;
                // Modulus is density divided by 1000 times velocity squared, so the defaults give
                // 1.8 × 300 × 300 = 162000. It is computed once here and is not updated if density
                // or velocity change later.
                m_userClayShearModulus[i] = m_userClayMassDensity[i] / 1000 * m_userClayShearWaveVelocity[i] * m_userClayShearWaveVelocity[i];
                m_userClayShearStrength[i] = 75;
                m_userClayRmax[i] = 3.0;
                m_userClayK0[i] = 0.5;
                m_userClayNYS[i] = 20; 

                // sand
                m_userSandCohesion[i] = 0;
                m_userSandFriction[i] = 40;
                m_userSandMass[i] = 2100;
                m_userSandNYS[i] = 20;
                m_userSandpCoeff[i] = 0.5;
                m_userSandRmax[i] = 3.0;
                m_userSandrefP[i] = 100;
                m_userSandVs[i] = 300;
                // Same formula as the clay modulus: 2100 / 1000 × 300² = 189000. Like the clay
                // value, it is stored and not recomputed.
                m_userSandGmax[i] = m_userSandMass[i] / 1000 * m_userSandVs[i] * m_userSandVs[i];
                m_userSandK0[i] = 0.5;
                

                // liquidacl 
                m_userLiqCohesion[i] = 0;
                m_userLiqFriction[i] = 40;
                m_userLiqMass[i] = 2100;
                m_userLiqNYS[i] = 20;
                m_userLiqpCoeff[i] = 0.5;
                m_userLiqRmax[i] = 3.0;
                m_userLiqrefP[i] = 100;
                m_userLiqVs[i] = 300;
                // Gives the same 189000 as sand, because the liquefaction group starts with the
                // same density and velocity.
                m_userLiqGmax[i] = m_userLiqMass[i] / 1000 * m_userLiqVs[i] * m_userLiqVs[i];
                m_userLiqK0[i] = 0.5;
                m_userLiqDilation[i] = 35;
                m_userLiqC1[i] = 0.01;
                m_userLiqC2[i] = 0.6;
                m_userLiqD1[i] = 0.6;
                m_userLiqD2[i] = 10;
                m_userLiqL1[i] = 0;
                m_userLiqPerm[i] = 0.0001;
            }
            // Four groups of three values fill all 12 slots, and group k uses indexes 3k, 3k+1 and
            // 3k+2, so every group starts with the same triple.
            for (i = 0; i < 4; i++)
            {
                m_userPerm[i * 3] = 0.0000001;
                m_userPerm[i * 3 + 1] = 0.000066;
                m_userPerm[i * 3 + 2] = 0.01;
            }

            // A newly built document counts as unmodified.
            m_blIsModified = false;

            m_strFileNameSfx = "_clfiles"; // temp file directory suffix
            m_fileName = "";
            m_strModelFullPath = "";
            m_strModelWorkingFolder = "";

            m_strLocalUserAppDataPath = "";

            m_strUShake = "";

            // No output section is marked as opened on a new document.
            m_blOutputHistoryOpened = false;
            m_blOutputProfileOpened = false;
            m_blOutputSettlementOpened = false;

            // Free vibration duration starts at 10.0.
            m_dbFreeVibrationDuration = 10.0;

        }

        /// <summary>
        /// The constructor sets this to 9, while m_strVersion is taken from the running assembly.
        /// </summary>
        public int m_intVersion { get; set; } // file version
        public string m_strVersion { get; set; } // file version

        public string version { get; set; }

        // analysis parameter
        public double m_timestep { get; set; } //time step

        // New Material Model Input
        // clay
        public double[] m_userClayMassDensity { get; set; }    
        public double[] m_userClayShearModulus { get; set; }
        public double[] m_userClayShearStrength { get; set; }
        public double[] m_userClayShearWaveVelocity { get; set; }
        public double[] m_userClayRmax { get; set; }
        public double[] m_userClayK0 { get; set; }
        public int[] m_userClayNYS { get; set; }
        // sand
        public double[] m_userSandCohesion { get; set; }
        public double[] m_userSandFriction { get; set; }
        public double[] m_userSandMass { get; set; }
        public int[] m_userSandNYS { get; set; }
        public double[] m_userSandpCoeff { get; set; }
        public double[] m_userSandRmax { get; set; }
        public double[] m_userSandrefP { get; set; }
        public double[] m_userSandVs { get; set; }
        public double[] m_userSandGmax { get; set; }
        public double[] m_userSandK0 { get; set; }
        /// <summary>
        /// The liquefaction arrays continue here under the sand heading. After construction each
        /// has ten entries, and index i refers to the same layer slot in every Liq array.
        /// </summary>
        public double[] m_userLiqCohesion { get; set; }
        public double[] m_userLiqFriction { get; set; }
        public double[] m_userLiqMass { get; set; }
        public int[] m_userLiqNYS { get; set; }
        public double[] m_userLiqpCoeff { get; set; }
        public double[] m_userLiqRmax { get; set; }
        public double[] m_userLiqrefP { get; set; }
        public double[] m_userLiqVs { get; set; }
        public double[] m_userLiqGmax { get; set; }
        public double[] m_userLiqK0 { get; set; }
        public double[] m_userLiqDilation { get; set; }
        public double[] m_userLiqC1 { get; set; }
        public double[] m_userLiqC2 { get; set; }
        public double[] m_userLiqD1 { get; set; }
        public double[] m_userLiqD2 { get; set; }
        public double[] m_userLiqL1 { get; set; }
        public double[] m_userLiqPerm { get; set; }
        public bool m_plasticAnalysis { get; set; }
        public double m_UserRockMassDensity { get; set; }
        public double m_UserRockShearWaveVelocity { get; set; }
        public bool m_UserRockAsBottom { get; set; }

        // user input motion data
        public string m_strUserMotionFileName { get; set; }
        public string m_strUserMotionMaximum { get; set; }
        public string m_strUserMotionMaxTime { get; set; }
        public string m_strUserMotionMinimum { get; set; }
        public string m_strUserMotionMinTime { get; set; }
        /// <summary>
        /// The point and step counts are numeric, unlike the text fields around them; the step
        /// value is a double even though it counts steps.
        /// </summary>
        public int m_UserMotionnumPoints{ get; set; }
        public string m_strUserMotionEnding { get; set; }
        public string m_strUserMotionEndTime { get; set; }
        public string m_strUserMotionStarting { get; set; }
        public string m_strUserMotionStartTime { get; set; }
        public double m_UserMotionnstep { get; set; }

        public float m_soilColumnHeight { get; set; } //soil column height
        public int m_numElements { get; set; } //number of elements	
        public float m_waterTableDepth { get; set; } //ground water table depth
        public float m_inclination { get; set; } //slope angle
        public int m_bedrock { get; set; } //rock layer
        public int m_motion { get; set; } //motion type
        public float m_frequency { get; set; } //frequency
        public int m_ncycle { get; set; } //motion cycles	
        public float m_scale { get; set; } //scale

        //input data
        public string m_value1 { get; set; }
        public string m_value2 { get; set; }
        public string m_value3 { get; set; }
        public string m_value4 { get; set; }
        public string m_value5 { get; set; }
        public string m_value6 { get; set; }
        public string m_value7 { get; set; }
        public string m_value8 { get; set; }
        public string m_value9 { get; set; }
        public string m_value10 { get; set; }
        public string m_value11 { get; set; }
        public string m_value12 { get; set; }
        public string m_value13 { get; set; }
        public string m_value14 { get; set; }
        public string m_value15 { get; set; }
        public string m_value16 { get; set; }
        public string m_value17 { get; set; }
        public string m_value18 { get; set; }
        public string m_value19 { get; set; }
        public string m_value20 { get; set; }
        public string m_value21 { get; set; }
        public string m_value22 { get; set; }
        public string m_value23 { get; set; }
        public string m_value24 { get; set; }
        public string m_value25 { get; set; }
        public string m_value26 { get; set; }
        public string m_value27 { get; set; }
        public string m_value28 { get; set; }
        public string m_value29 { get; set; }
        public string m_value30 { get; set; }
        public string m_value31 { get; set; }
        public string m_value32 { get; set; }
        public string m_value33 { get; set; }
        public string m_value34 { get; set; }
        public string m_value35 { get; set; }
        public string m_value36 { get; set; }
        public string m_value37 { get; set; }
        public string m_value38 { get; set; }
        public string m_value39 { get; set; }
        public string m_value40 { get; set; }
        public string m_value41 { get; set; }
        public string m_value42 { get; set; }
        public string m_value43 { get; set; }
        public string m_value44 { get; set; }
        public string m_value45 { get; set; }

        //R-L Dampling
        public double m_am { get; set; }
        public double m_dampingratio1 { get; set; }
        public double m_dampingratio2 { get; set; }
        public double m_frequency1 { get; set; }
        public double m_frequency2 { get; set; }
        public double m_ak { get; set; }
        public bool m_byDampingRatios { get; set; }

        //Nemwark Time Integration Method
        public double m_Beta { get; set; }
        public double m_Gamma { get; set; }
        public double m_Tolerance { get; set; }
        public double m_AnalysisStep { get; set; }

        // output data
        public double[] m_dbParam { get; set; }
        /// <summary>
        /// Holds four groups of three values at indexes 3k..3k+2, as the constructor lays them out.
        /// </summary>
        public double[] m_userPerm { get; set; }
        // Mass Matrix Type
        public int m_intMassMatrixType { get; set; }

        // form
        public bool m_isAnimationViewOpened { get; set; }
        public bool m_isHistoryViewOpened { get; set; }
        public bool m_isProfileViewOpened { get; set; }
        public string m_fileName { get; set; }
        /// <summary>
        /// The constructor starts this as false.
        /// </summary>
        public bool m_isGoodFileName { get; set; } // depicit if the file name has space or certain symbols
        public string m_strModelFullPath { get; set; } // full path for the model
        public string m_strModelWorkingFolder { get; set; } // directory that the model is in (Working directory)

        public bool m_blIsModified { get; set; }
        public string m_strFileNameSfx { get; set; } // temp file directory suffix
        public string m_appParentPath { get; set; }  // application parent path
        // external process handle
        public Process m_exeProcess { get; set; }
        // install package info
        public string m_strLocalUserAppDataPath { get; set; }

        public double m_eletHeight { get; set; }

        public int[] m_matElement { get; set; } //soil model type
        public double[] m_dbVs { get; set; } //soil Vss
        public int[] m_intCohesionless { get; set; } // cohesion or non-cohesion
        public double[] m_dbpr { get; set; } //soil prs
        public double[] m_dbprcoeff { get; set; } //soil prcoeffs

        public int m_numPoints { get; set; }    // points number
        public double m_nstep { get; set; }  // time step

        public double m_massDensity { get; set; }    // mass density of the whole model
        public double m_shearWaveVelocity { get; set; } // mean shear wave velocity
        // analysis result
        public int m_nelet { get; set; }    //total layer num
        public double m_cohgt { get; set; } //coh layer thickness    actual
        public double m_elehgt { get; set; }    //element height

        public int m_intNumMaxShearStrains { get; set; }
        public double[] m_dbAbsMaxShearStrains { get; set; }

        /// <summary>
        /// These rank-three double arrays have the same type as readptplotFile's data parameter, so
        /// any of them can be passed to it directly, indexed [curve, row, column 0 or 1].
        /// </summary>
        public double[,,] m_dbAccProfile { get; set; }
        public double[,,] m_dbDispProfile { get; set; }
        public double[,,] m_dbEppProfile { get; set; }
        public double[,,] m_dbConfProfile { get; set; }
        public double[,,] m_dbStrainProfile { get; set; }
        public double[,,] m_dbStressProfile { get; set; }
        
        /// <summary>
        /// These rank-two arrays have the same type as readptplotHistFile's data parameter, indexed
        /// [row, column 0 or 1].
        /// </summary>
        public double[,] m_dbAccHistory { get; set; }
        public double[,] m_dbAccRS { get; set; }
        public double[,] m_dbAccRSf { get; set; }
        public double[,] m_dbAccFT { get; set; }
        public double[,] m_dbAccFA { get; set; }

        public double[,] m_dbDispHistory { get; set; }
        public double[,] m_dbEppHistory { get; set; }
        public double[,] m_dbSS { get; set; }
        public double[,] m_dbSP { get; set; }

        public int m_intNumAccHistory { get; set; }
        public int m_intNumAccRS { get; set; }
        public int m_intNumAccRSf { get; set; }
        public int m_intNumAccFT { get; set; }
        public int m_intNumAccFA { get; set; }

        public int m_intNumDispHistory { get; set; }
        public int m_intNumEppHistory { get; set; }
        public int m_intNumSS { get; set; }
        public int m_intNumSP { get; set; }

        
        public double[] dbEffVerticalStress { get; set; }
        public double[] dbVerticalStress { get; set; }

        public double[] dbMinShearStrains { get; set; }

        public double[] dbDepth { get; set; }
        public double[] dbMinShearStresses { get; set; }
        public double[] dbAbsMaxShearStresses { get; set; }

        public double[] dbMinAccs { get; set; }
        public double[] dbAbsMaxAccs { get; set; }

        // Cyclic one D compiled exe file location
        public string m_strUShake { get; set; }

        // Is the output sections are already opened
        public bool m_blOutputHistoryOpened { get; set; }
        public bool m_blOutputProfileOpened { get; set; }
        public bool m_blOutputSettlementOpened { get; set; }

        
        // Free Vibration duration
        public double m_dbFreeVibrationDuration { get; set; }


        // Report file name
        public string m_strReportFileFullPath { get; set; }
        public string m_strReportFilename { get; set; }

        /// <summary>
        /// Word interop application and document references; nothing in this class creates or
        /// releases them.
        /// </summary>
        public _Application m_oWord { get; set; }
        public _Document m_oDoc { get; set; }

        /// <summary>
        /// Reads numCurves blocks in order from one stream. Each block is found by skipping ahead
        /// to a line that contains "DataSet:", and then exactly numRows lines are read into data[c,
        /// i, 0..1]. The caller must size data to at least [numCurves, numRows, 2]. The method
        /// returns false only when the file cannot be opened; read or parse errors are thrown to
        /// the caller after the stream is closed.
        /// </summary>
        public bool readptplotFile(string ptplotFile, int numCurves, int numRows, double[,,] data)
        {
            StreamReader ptplotStream;
            string strLine;
            int i;

            // open file to read
            try
            {
                // Opening is guarded on its own so a missing or locked file produces a message box
                // and a false result instead of an exception.
                ptplotStream = new StreamReader(ptplotFile);
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in reading file: '" + e + "'", "Cyclic1D", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            strLine = "";

            int nn = 0;
            try
            {
                // Curves share one stream position, so block c+1 is searched for right after the
                // last row of block c. Each block therefore needs its own "DataSet:" line before
                // its rows.
                for (int c = 0; c < numCurves; c++)
                {
                    nn = 0;
                    // jump over
                    strLine = ptplotStream.ReadLine();
                    // The line already read is tested first, so if it holds the marker nothing is
                    // skipped. The nn cap stops the search after about 10000 extra lines, and
                    // reading then continues from wherever the stream stands.
                    for (; strLine.IndexOf("DataSet:") < 0 && nn <= 10000; nn++)
                    {
                        strLine = ptplotStream.ReadLine();
                    }
                    // read
                    for (i = 0; i < numRows; i++)
                    {
                        strLine = ptplotStream.ReadLine();
                        strLine.Trim();
                        // A null separator array splits on any whitespace, and RemoveEmptyEntries
                        // drops the empty pieces. Columns can therefore be separated by any run of
                        // spaces or tabs, and leading spaces do not give an empty first token.
                        string[] tokens = strLine.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);

                        data[c, i, 0] = Convert.ToDouble(tokens[0]);
                        data[c, i, 1] = Convert.ToDouble(tokens[1]);    
                    }
                }
            }
            finally
            {
                // The finally block closes the stream both on success and when a row fails to
                // parse.
                ptplotStream.Close();
            }

            return true;
        }

        /// <summary>
        /// Makes two passes over the same file. The first pass counts every line after the
        /// "DataSet:" marker up to end of file, and the second parses those lines into data[i,
        /// 0..1]. Each of those lines must hold two numbers, and data must already have at least
        /// that many rows. The method returns the count, or -1 if either open fails.
        /// </summary>
        public int readptplotHistFile(string ptplotFile, double[,] data)
        {
            StreamReader ptplotStream;
            string strLine;
            int i;
            int nn = 0;

            // open file to read
            try
            {
                ptplotStream = new StreamReader(ptplotFile);
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in reading file: '" + e + "'", "Cyclic1D", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            strLine = "";

            int iRow = 0;
            try
            {
                nn = 0;
                // jump over
                strLine = ptplotStream.ReadLine();
                // The marker search works as in readptplotFile, including the cap of about 10000
                // skipped lines.
                for (; strLine.IndexOf("DataSet:") < 0 && nn <= 10000; nn++)
                {
                    strLine = ptplotStream.ReadLine();
                }
                // jump over
                strLine = ptplotStream.ReadLine();
                // Every line up to end of file is counted, and the second pass below reads them the same way.
                // Both loops must stay in step or the returned count will not match the rows written.
                while (strLine != null)
                {
                    strLine.Trim();
                    iRow++;
                    strLine = ptplotStream.ReadLine();
                }
            }
            finally
            {
                ptplotStream.Close();
            }
            try
            {
                // The file is opened a second time rather than rewound, so the second pass starts
                // again from the first line.
                ptplotStream = new StreamReader(ptplotFile);
            }
            catch (Exception e)
            {
                MessageBox.Show("Error in reading file: '" + e + "'", "Cyclic1D", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }

            try
            {
                nn = 0;
                // jump over
                strLine = ptplotStream.ReadLine();
                for (; strLine.IndexOf("DataSet:") < 0 && nn <= 10000; nn++)
                {
                    strLine = ptplotStream.ReadLine();
                }
                // Each line from here to end of file becomes one row, in the same order the first
                // pass counted them.
                i = 0;
                // jump over
                strLine = ptplotStream.ReadLine();
                // read
                while (strLine != null)
                {
                    strLine.Trim();

                    string[] tokens = strLine.Split((string[])null, StringSplitOptions.RemoveEmptyEntries);

                    // Column 0 takes the first token and column 1 the second; any further tokens
                    // on the line are ignored.
                    data[i, 0] = Convert.ToDouble(tokens[0]);
                    data[i, 1] = Convert.ToDouble(tokens[1]);

                    i++;

                    strLine = ptplotStream.ReadLine();
                }
            }
            finally
            {
                ptplotStream.Close();
            }

            // The first pass's count is returned, not i, so the two passes must skip and read
            // exactly the same lines.
            return iRow;
        }

        /// <summary>
        /// Writes rounded axis limits into niceRange[0] and niceRange[1]; the caller must pass an
        /// array of at least two elements. The tick size is a tenth of the power of ten nearest to
        /// the span. For example, min 3 and max 47 give a span of 44, log10 ≈ 1.64 rounds to 2, so
        /// the tick is 10 and the result is [0, 50].
        /// </summary>
        public void niceRange(double min, double max, int numTicks, double[] niceRange)
        {
            // A span of zero or less makes Log10 return negative infinity or NaN, so max must be
            // greater than min for a finite tick.
            double exp = Math.Round(Math.Log10(max - min));
            double ticklength = Math.Pow(10, exp) / 10.0;

            // A minimum within one tick of zero snaps to 0, or to minus one tick when it is
            // negative, so a range that starts near zero begins on an axis line.
            if (Math.Abs(min) < ticklength)
            {
                // if 0
                if (min < 0)
                {
                    min = -1 * ticklength;
                }
                else
                {
                    min = 0;
                }
            }
            else
            {
                // The cast truncates toward zero and then one more tick is taken off. With min
                // -123 and tick 100 this gives (-1 - 1) × 100 = -200, and with min 250 it gives (2
                // - 1) × 100 = 100.
                min = ((int)(min / ticklength) - 1) * ticklength;
            }


            // store
            niceRange[0] = min;
            // The upper limit is the adjusted minimum plus whole ticks covering the span, plus
            // one. Continuing min -123 and max 877, the span from -200 is 1077, which truncates to
            // 10 ticks, plus one gives 11, so the upper limit is 900.
            niceRange[1] = min + ((int)((max - min) / ticklength) + 1) * ticklength;
        }

    }
}
