using System;
using System.Collections.Generic;

namespace evvoria.data
{
    /// <summary>
    /// Tissue class. 
    /// Consists of numbers of cells located on x and y axes
    /// </summary>
    public class Tissue
    {
        private List<Cell> _cells;

        public List<Cell> Cells { get { return _cells; } }

        /// <summary>
        /// Creation of tissue with number cells
        /// </summary>
        /// <param name="numberOfCells"></param>
        public Tissue(int numberOfCells)
        {
            _cells = new List<Cell>();

            // One row along the x axis from the origin, cells of radius 1 touching.
            for (int i = 0; i < numberOfCells; i++)
            {
                _cells.Add(new Cell(new Point(2 * i, 0), 1));
            }
        }

        /// <summary>
        /// Builds a hexagon whose rows grow from n to 2n-1 cells, then shrink to n, giving
        /// 3n(n-1)+1 cells; n=2 gives rows 2, 3, 2. Zero or less gives no cells.
        /// </summary>
        public Tissue(int numberOfCellsInOneSide, double cellRadius)
        {
            _cells = new List<Cell>();

            double x = 0;
            double y = 0;

            // one side will have number of cell, 
            // next numberOfCellsInOneSide+1,
            // so on to
            // we need numberOfCellsInOneSide-1 inrows in both sides
            int cellsInRowOnSide = numberOfCellsInOneSide;

            // for first side we have numberOfCellsInOneSede, before we increment it within the loop
            for (int i = 0; i < numberOfCellsInOneSide * 2 - 1; i++)
            {
                // creating row of cells in tissue
                for (int j = 0; j < cellsInRowOnSide; j++)
                {
                    var point = new Point(x, y);

                    x += 2 * cellRadius;

                    var cell = new Cell(point, cellRadius);

                    _cells.Add(cell);
                }

                //until we reach middle line - horizontal, x stays on the same side
                // we adding new cell, changing point and taking previous point.
                // after the middle line we need to change x value.     
                if (i < numberOfCellsInOneSide - 1)
                {
                    cellsInRowOnSide += 1;

                    // Rows sit r√3 apart, so each cell rests between two below.
                    y += cellRadius * Math.Sqrt(3);
                    // Rewinds to the row start minus r, so the longer row starts half a cell left.
                    x -= cellRadius * (cellsInRowOnSide * 2 - 1);
                }
                else
                {
                    cellsInRowOnSide -= 1;

                    y += cellRadius * Math.Sqrt(3);
                    // Rewinds to the row start plus r, so the shorter row starts half a cell
                    // right.
                    x -= cellRadius * (cellsInRowOnSide * 2 + 1);
                }
            }
        }
    }
}
