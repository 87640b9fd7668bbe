using System.Linq;

namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// Describes a mat object with specified features that are necessary for the analysis.
    /// </summary>
    public class Section
    {
        /// <summary>
        /// The id of the section. 
        /// When using this library to save, the id parameter will be determined before saving; 
        /// Changes to it won't affect the save
        /// </summary>
        public string ID = "0000";

        /// <summary>
        /// This parameter will not effect the saving result at all, it is present to provide 
        /// a sense of context
        /// </summary>
        public string CATEGORY = "Section";

        /// <summary>
        /// The name of the section type. e.g. in steel sections, this is IPE 120...
        /// </summary>
        public string TYPE = "IPE 300";

        /// <summary>
        /// The material that the section is constructed from.
        /// </summary>
        public Material MATERIAL = new Writer.Material();

        /// <summary>
        /// The orientation of this section, if it is not linear.
        /// </summary>
        public Point ORIENTATION;

        /// <summary>
        /// THe analytical model shape of the section. This represents the cross section.
        /// Not a path.
        /// </summary>
        public Curve ANALYTICAL_MODEL = new Curve();

        /// <summary>
        /// At the start, there might be a support point. If so, it might be a release and this should be recorded
        /// with this state.
        /// </summary>
        public SupportState START_RELEASE = new SupportState();

        /// <summary>
        /// At the end, there might be a support point. If so, it might be a release and this should be recorded
        /// with this state.
        /// </summary>
        public SupportState END_RELEASE = new SupportState();
    }
}
