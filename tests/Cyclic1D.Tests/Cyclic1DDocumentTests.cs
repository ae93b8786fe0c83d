/*
 * Checks Cyclic1DDocument's defaults, its two text-file readers and niceRange. Each test object
 * makes a fresh GUID-named temp folder and deletes it with its contents on Dispose, so files
 * written by WriteFile never collide between tests. Reader tests write small files, read them into
 * arrays sized to fit, and compare every element. The missing-file test wraps each read in
 * WithMessageBoxClosed, which hooks Application.Idle only while that read runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Cyclic1D.Tests
{
    public class Cyclic1DDocumentTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public Cyclic1DDocumentTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes every file WriteFile left behind.
            Directory.Delete(m_folder, true);
        }

        private string WriteFile(string name, params string[] lines)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }

        // The readers' error path shows a modal message box; close it as soon as it is idle.
        private static T WithMessageBoxClosed<T>(Func<T> read)
        {
            // Runs on each idle event raised during the read and closes every form in
            // Application.OpenForms.
            EventHandler close = (s, e) =>
            {
                // ToList takes a snapshot first, since closing a form changes OpenForms during the
                // loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    form.Close();
            };
            Application.Idle += close;
            try
            {
                return read();
            }
            finally
            {
                // Unhooking in finally, even when read throws, keeps the handler from closing
                // forms in later tests.
                Application.Idle -= close;
            }
        }

        [Fact]
        public void NewDocumentSetsEveryDefault()
        {
            Cyclic1DDocument doc = new Cyclic1DDocument();

            Assert.Equal(9, doc.m_intVersion);
            Assert.Equal("1.0.0", doc.m_strVersion);
            Assert.Equal(10, doc.m_userClayShearModulus.Length);
            for (int i = 0; i < 10; i++)
            {
                // The moduli are doubles compared to six decimal places; the other layer values
                // compare exactly.
                Assert.Equal(162000, doc.m_userClayShearModulus[i], 6);
                Assert.Equal(189000, doc.m_userSandGmax[i], 6);
                Assert.Equal(189000, doc.m_userLiqGmax[i], 6);
                Assert.Equal(75, doc.m_userClayShearStrength[i]);
                Assert.Equal(40, doc.m_userSandFriction[i]);
                Assert.Equal(35, doc.m_userLiqDilation[i]);
                Assert.Equal(0.0001, doc.m_userLiqPerm[i]);
            }
            // m_userPerm holds twelve values: the same three-value group repeated four times.
            Assert.Equal(Enumerable.Repeat(new[] { 0.0000001, 0.000066, 0.01 }, 4).SelectMany(g => g), doc.m_userPerm);
            Assert.Equal(new[] { 2.0, 2.0, 1.0, 6.0, 0.21542, 0.00090946 },
                new[] { doc.m_dampingratio1, doc.m_dampingratio2, doc.m_frequency1, doc.m_frequency2, doc.m_am, doc.m_ak });
            Assert.Equal(0.55, doc.m_Beta);
            // The expected value equals (0.55 + 0.5)^2 / 4 = 0.275625, checked to nine places.
            Assert.Equal(0.275625, doc.m_Gamma, 9);
            Assert.Equal(0.01, doc.m_AnalysisStep);
            Assert.True(doc.m_plasticAnalysis);
        }

        [Fact]
        public void ReadptplotFileFillsEachCurveAfterItsOwnDataSetLine()
        {
            // Header lines appear both before the first curve and between the curves; the expected
            // data shows they add no rows.
            string file = WriteFile("profile.txt",
                "TitleText: Acceleration", "XLabel: g", "DataSet: max", "0.10 -1", "0.20 -2",
                "Marks: none", "DataSet: min", "-0.30 -1", "-0.40 -2");
            double[,,] data = new double[2, 2, 2];

            Assert.True(new Cyclic1DDocument().readptplotFile(file, 2, 2, data));

            // Curve 0 takes the two rows after "DataSet: max" and curve 1 the two after "DataSet:
            // min", so "Marks: none" between them is not read as data.
            Assert.Equal(new double[,,] { { { 0.10, -1 }, { 0.20, -2 } }, { { -0.30, -1 }, { -0.40, -2 } } }, data);
        }

        [Fact]
        public void ReadptplotHistFileCountsAndReadsEveryRow()
        {
            string file = WriteFile("history.txt", "DataSet: acc", "0.00 0.10", "0.01 -0.20", "0.02 0.30");
            double[,] data = new double[3, 2];

            // The DataSet header is not counted: three number rows give a count of 3.
            Assert.Equal(3, new Cyclic1DDocument().readptplotHistFile(file, data));

            Assert.Equal(new double[,] { { 0.00, 0.10 }, { 0.01, -0.20 }, { 0.02, 0.30 } }, data);
        }

        [Fact]
        public void ReadersReportAFileThatCannotBeOpened()
        {
            Cyclic1DDocument doc = new Cyclic1DDocument();
            string missing = Path.Combine(m_folder, "missing.txt");

            // A missing file makes readptplotFile return false and readptplotHistFile return -1.
            Assert.False(WithMessageBoxClosed(() => doc.readptplotFile(missing, 1, 1, new double[1, 1, 2])));
            Assert.Equal(-1, WithMessageBoxClosed(() => doc.readptplotHistFile(missing, new double[1, 2])));
        }

        [Fact]
        public void NiceRangeRoundsOutwardToWholeTicks()
        {
            double[] range = new double[2];

            new Cyclic1DDocument().niceRange(0.3, 7.8, 5, range);

            // 0.3 goes down to 0 and 7.8 up to 8, so the span covers both inputs.
            Assert.Equal(new[] { 0.0, 8.0 }, range);
        }

        [Theory]
        [InlineData(12.3, 19.8, 11, 20)]   // away from zero: one tick below the truncated min
        [InlineData(-2.5, 4.5, -3, 5)]     // negative min beyond a tick
        [InlineData(-0.5, 7.5, -1, 8)]     // negative min within a tick snaps to minus one tick
        public void NiceRangeMovesMinBelowItself(double min, double max, double niceMin, double niceMax)
        {
            double[] range = new double[2];

            new Cyclic1DDocument().niceRange(min, max, 5, range);

            // Comparing to nine places allows for rounding error in the computed ends.
            Assert.Equal(niceMin, range[0], 9);
            Assert.Equal(niceMax, range[1], 9);
        }
    }
}
