/*
 * A cell is a circle given by a centre point and a radius, both settable after construction.
 */
namespace evvoria.data
{
    public class Cell
    {
        public Point Center { get; set; }
        public double Radius { get; set; }

        public Cell(Point center, double radius)
        {
            Center = center;
            Radius = radius;
        }
    }
}
