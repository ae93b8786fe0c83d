/*
 * Loads a default document, prints a few of its starting values, then reads a multi-curve profile
 * file and one history file through the document's readers and echoes their numbers. The profile
 * fills a curve-by-row-by-pair array sized from the command line. The history fills a fixed
 * buffer, and its second-column extremes feed niceRange. Either failed read exits with 1; success
 * exits with 0.
 */
using System;

namespace Cyclic1D.Example
{
    // Usage: Cyclic1DExample.exe profileFile numCurves numRows historyFile
    public static class Program
    {
        public static int Main(string[] args)
        {
            Cyclic1DDocument doc = new Cyclic1DDocument();
            Console.WriteLine("version " + doc.m_strVersion + ", file version " + doc.m_intVersion);
            Console.WriteLine("layer 1: clay shear modulus " + doc.m_userClayShearModulus[0] + ", sand Gmax " + doc.m_userSandGmax[0]);
            Console.WriteLine("Newmark beta " + doc.m_Beta + ", gamma " + doc.m_Gamma);

            // args must hold four entries (profile path, curve count, row count, history path);
            // int.Parse throws on a count that is not a whole number.
            int numCurves = int.Parse(args[1]);
            int numRows = int.Parse(args[2]);
            double[,,] profile = new double[numCurves, numRows, 2];
            if (!doc.readptplotFile(args[0], numCurves, numRows, profile))
            {
                Console.WriteLine("could not read " + args[0]);
                return 1;
            }
            for (int c = 0; c < numCurves; c++)
            {
                Console.WriteLine("curve " + (c + 1));
                for (int i = 0; i < numRows; i++)
                    Console.WriteLine(profile[c, i, 0] + " " + profile[c, i, 1]);
            }

            // the reader needs room for every row of the history
            double[,] history = new double[10000, 2];
            // Only the first returned rows of the buffer hold data; a negative count marks a
            // failed read.
            int rows = doc.readptplotHistFile(args[3], history);
            if (rows < 0)
            {
                Console.WriteLine("could not read " + args[3]);
                return 1;
            }
            Console.WriteLine("history: " + rows + " rows");
            // Starting each bound at the opposite extreme lets the first row set both.
            double min = double.MaxValue, max = double.MinValue;
            for (int i = 0; i < rows; i++)
            {
                Console.WriteLine(history[i, 0] + " " + history[i, 1]);
                min = Math.Min(min, history[i, 1]);
                max = Math.Max(max, history[i, 1]);
            }

            // niceRange writes the rounded low end into range[0] and the high end into range[1].
            double[] range = new double[2];
            doc.niceRange(min, max, 5, range);
            Console.WriteLine("axis range " + range[0] + " to " + range[1]);
            return 0;
        }
    }
}
