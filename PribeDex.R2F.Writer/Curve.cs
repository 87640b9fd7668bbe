namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// A collection of points that when printed, join together in a path (e.g. a curve)
    /// </summary>
    public class Curve
    {
        /// <summary>
        /// Specifies the points in the curve
        /// </summary>
        public Point[] Points;

        /// <summary>
        /// Constructs a new curve
        /// </summary>
        public Curve()
        {

        }

        /// <summary>
        /// Constructs a new curve that immediately has the specified points.
        /// </summary>
        /// <param name="points">The points that this curve has in it</param>
        public Curve(params Point[] points)
        {
            // The array itself is kept, not copied, so editing the caller's array afterwards
            // changes this curve; a call with no arguments gives an empty array, not null.
            Points = points;
        }
    }
}
