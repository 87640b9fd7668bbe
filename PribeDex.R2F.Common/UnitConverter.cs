/*
 * Converts lengths between millimeters, feet and meters and angles between radians and degrees,
 * and scales a spring modulus by a fixed factor. Each conversion is a single multiplication or
 * division.
 */
#region Namespaces

using System;
using Microsoft.Win32;

#endregion

namespace PribeDex.R2F.Common
{
    public static class  UnitConverter
    {
        #region Constants

        /// <summary>
        /// This is 1/304.8 rounded, so 304.8 mm becomes about 1.0000000015 feet, and a round trip
        /// through FeetToMillimeter is not exact in the last digits.
        /// </summary>
        const double MM_TO_FEET = 0.0032808399;
        const double FEET_TO_MM = 304.8;
        const double FEET_TO_M = 0.3048;

        /// <summary>
        /// Computed at compile time from Math.PI, so PI radians gives 180 degrees.
        /// </summary>
        const double RADIAN_TO_DEGREE = 180 / Math.PI;
        const double DEGREE_TO_RADIAN = Math.PI / 180;

        public const double kNmPerDegree = 10763.9104167097;

        #endregion

        #region Public Methods

        public static double MillimeterToFeet(double value)
        {
            return value * MM_TO_FEET;
        }

        public static double FeetToMillimeter(double value)
        {
            return value * FEET_TO_MM;
        }

        public static double FeetToMeter(double value)
        {
            return value * FEET_TO_M;
        }

        public static double RadianToDegree(double value)
        {
            return value * RADIAN_TO_DEGREE;
        }

        public static double DegreeToRadian(double value)
        {
            return value * DEGREE_TO_RADIAN;
        }

        public static double ConvertSpringModulus(double value)
        {
            return value / kNmPerDegree;
        }

        #endregion
    }
}
