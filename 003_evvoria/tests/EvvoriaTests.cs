/*
 * Checks the Gaussian generator's mean and spread over many draws, Euclidean Point distance, and
 * the hexagonal layouts Tissue builds from a side count and radius.
 */
using System;
using System.Linq;
using evvoria.data;
using Xunit;

namespace evvoria.Tests
{
    public class EvvoriaTests
    {
        [Fact]
        public void GaussianRandomHasTheSetMeanAndStdDev()
        {
            var random = new GaussianRandom { Mean = 10, StdDev = 2 };
            double[] draws = Enumerable.Range(0, 20000).Select(_ => random.NextDouble()).ToArray();

            double mean = draws.Average();
            // Sample standard deviation with n - 1 as divisor; with 20000 draws the ±0.2 bounds
            // leave a wide margin.
            double stdDev = Math.Sqrt(draws.Sum(d => (d - mean) * (d - mean)) / (draws.Length - 1));

            Assert.InRange(mean, 9.8, 10.2);
            Assert.InRange(stdDev, 1.8, 2.2);
        }

        [Fact]
        public void DistanceToUsesBothAxes()
        {
            Assert.Equal(5, new Point(0, 0).DistanceTo(new Point(3, 4)), 12);
        }

        [Fact]
        public void HexagonalTissueHasRowsOfTouchingCells()
        {
            // Side 2 gives rows of 2, 3 and 2 cells, 7 in all, and with radius 1 each nearest
            // centre is 2 away, so neighbouring circles touch.
            var tissue = new Tissue(2, 1.0);

            Assert.Equal(7, tissue.Cells.Count);
            // Y is rounded to 9 places before grouping so that floating-point noise in the row
            // spacing does not split a row.
            int[] rows = tissue.Cells.GroupBy(c => Math.Round(c.Center.Y, 9)).OrderBy(g => g.Key).Select(g => g.Count()).ToArray();
            Assert.Equal(new[] { 2, 3, 2 }, rows);
            foreach (Cell cell in tissue.Cells)
            {
                double nearest = tissue.Cells.Where(c => c != cell).Min(c => c.Center.DistanceTo(cell.Center));
                Assert.Equal(2, nearest, 9);
            }

            Assert.Empty(new Tissue(0, 1.0).Cells);
        }

        [Fact]
        public void TissueOfANumberOfCellsHasThatMany()
        {
            // This one-argument constructor is expected to take a total cell count, not a side
            // count.
            Assert.Equal(4, new Tissue(4).Cells.Count);
        }
    }
}
