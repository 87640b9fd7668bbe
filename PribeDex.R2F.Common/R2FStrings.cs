/*
 * Holds shared constants: a build version string and the Keywords values for element types,
 * component stiffness values, support kinds, boundary condition names, a numeric tolerance and a
 * family name separator.
 */
#region Namespaces


#endregion

namespace PribeDex.R2F.Common
{
    #region BuildNo

    public static class BuildNo
    {
        public const string VERSION = "1.2.006";
    }

    #endregion

    #region Keywords

    public static class Keywords
    {
        #region Constants

        public const int TYPE_POINT = 0;
        public const int TYPE_LINE = 1;
        public const int TYPE_AREA = 2;

        public const double COMPONENT_RIGID = 1.1e20;
        public const double COMPONENT_FREE = 0;

        /// <summary>
        /// These support-kind codes run 0 to 2 and reuse the same numbers as the TYPE_ codes, so
        /// the two sets must not be mixed.
        /// </summary>
        public const int RIGID = 0;
        public const int FREE = 1;
        public const int SPRING = 2;

        public const string BC_POINT = "POINT";
        public const string BC_LINE = "LINE";
        public const string BC_SURFACE = "SURFACE";

        public const double PRECISION = 1e-9;

        public const int NOT_FOR_ANALYSIS = 6; // Don't increment this constant. 6 selected due to compatibility
        public const int NONE_BEARING = 0; // Don't increment this constant. 0 selected due to compatibility

        public const string FAMILY_NAME_SEPARATOR = " ";

        #endregion
    }

    #endregion
}
