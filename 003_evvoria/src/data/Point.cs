/*
 * A mutable two-dimensional point that starts at the origin unless coordinates are given. It
 * measures its distance to another point by passing the Y and X differences through
 * MathExtentions.Squared and MathExtentions.Sqrt.
 */
using chUtils;


namespace evvoria.data
{
    public class Point
    {
        public double X { get; set; }
        public double Y { get; set; }


        public Point()
        {
            X = 0;
            Y = 0;
        }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// A null point throws NullReferenceException when its Y is read.
        /// </summary>
        public double DistanceTo(Point point)
        {
            return MathExtentions.Sqrt(MathExtentions.Squared(Y - point.Y) + MathExtentions.Squared(X - point.X));
        }
    }
}
