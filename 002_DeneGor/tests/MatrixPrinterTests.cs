/*
 * Checks PrintMatrixToFile: each row becomes one line of joined values and replaces earlier file
 * content, and a blank name makes a new file in the current directory named by a GUID.
 */
using System;
using System.IO;
using System.Linq;
using DeneGor;
using Xunit;

namespace DeneGor.Tests
{
    public class MatrixPrinterTests
    {
        [Fact]
        public void WritesOneLinePerRowAndOverwrites()
        {
            string file = Path.GetTempFileName();
            try
            {
                new double[,] { { 9, 9, 9 }, { 9, 9, 9 }, { 9, 9, 9 } }.PrintMatrixToFile(file, ";");
                new double[,] { { 1, 2.5, 3 }, { -4, 5, 6 } }.PrintMatrixToFile(file, ";");

                // Numbers are formatted with the current culture, so the expected decimal mark and
                // minus sign match those of the machine running the test.
                string[] expected = { "1;" + 2.5 + ";3", (-4).ToString() + ";5;6" };
                Assert.Equal(expected, File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void BlankFileNameWritesANewGuidNamedFile()
        {
            string folder = Directory.GetCurrentDirectory();
            var before = Directory.GetFiles(folder).ToHashSet();

            new double[,] { { 1, 2 } }.PrintMatrixToFile("  ");

            var created = Directory.GetFiles(folder).Where(f => !before.Contains(f)).ToList();
            // New files are deleted before asserting, so a failed assertion leaves no stray file
            // behind.
            foreach (string f in created) File.Delete(f);
            string name = Assert.Single(created);
            Assert.True(Guid.TryParse(Path.GetFileName(name), out _));
        }
    }
}
