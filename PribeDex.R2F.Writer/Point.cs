using System.Xml.Serialization;

namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// A point in 3d cartesian space
    /// </summary>
    public struct Point
    {
        /// <summary>
        /// The x position of the point (when printed in the XML file, it has the attribute
        /// named X)
        /// </summary>
        [XmlAttribute("X")]
        public double X;

        /// <summary>
        /// The y position of the point (when printed in the XML file, it has the attribute
        /// named Y)
        /// </summary>
        [XmlAttribute("Y")]
        public double Y;

        /// <summary>
        /// The z position of the point (when printed in the XML file, it has the attribute
        /// named Z)
        /// </summary>
        [XmlAttribute("Z")]
        public double Z;

        /// <summary>
        /// Makes a new point instance with the specified values in the three available dimensions.
        /// </summary>
        /// <param name="x">The set value in the x dimension</param>
        /// <param name="y">The set value in the y dimension</param>
        /// <param name="z">The set value in the z dimension</param>
        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Makes a new point instance that has values equal to the three numbers in the array.
        /// </summary>
        /// <param name="values">The values to set the coordinate to</param>
        public Point(double[] values)
        {
            // Only an array of exactly three values is used; any other length silently gives the
            // origin, and a null array throws NullReferenceException.
            if (3 == values.Length)
            {
                // Values map in order, so new double[] { 2, 5, 7 } gives X=2, Y=5, Z=7.
                X = values[0];
                Y = values[1];
                Z = values[2];
            }
            else
            {
                // A struct constructor must assign every field before returning, so the fallback
                // sets all three to zero explicitly; for example, a two-value array yields 0,0,0.
                X = 0;
                Y = 0;
                Z = 0;
            }
        }
    }
}
