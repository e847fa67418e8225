/*
 * Writes a two-dimensional double array to a text file, one matrix row per line with values joined
 * by the separator.
 */
using System;
using System.IO;

namespace DeneGor
{
    public static class MatrixPrinter
    {
        public static void PrintMatrixToFile(this double[,] matrix, string filename = "", string seperator = " ")
        {
            if (String.IsNullOrWhiteSpace(filename))
            {
                // With no usable name, a new GUID string without an extension becomes a relative
                // path in the working directory.
                filename = Guid.NewGuid().ToString();
            }

            // Passing false overwrites any existing file.
            StreamWriter w = new StreamWriter(filename, false);
            int rowCount = matrix.GetLength(0);
            int colCount = matrix.GetLength(1);

            for (int row = 0; row < rowCount; row++)
            {
                string currentRow = "";
                for (int col = 0; col < colCount; col++)
                {
                    currentRow += matrix[row, col];
                    // The separator goes only between values, so a 2x3 row reads "1 2 3" with no
                    // trailing separator.
                    if (col != colCount - 1)
                    {
                        currentRow += seperator;
                    }
                }
                w.WriteLine(currentRow);
            }

            w.Flush();
            w.Close();
        }
    }
}
