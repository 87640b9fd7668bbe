using System.Collections.Generic;

namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// Describes a set of lines that are drawn within space with a specific behavior that
    /// describes the supports for the analysis/representing model.
    /// </summary>
    public class Support
    {
        /// <summary>
        /// The id of the support. 
        /// When using this library to save, the id parameter will be determined before saving; 
        /// Changes to it won't affect the save
        /// </summary>
        public string ID = "0000";

        /// <summary>
        /// This parameter will not effect the saving result at all, it is present to provide 
        /// a sense of context
        /// </summary>
        public string CATEGORY = "Boundary Conditions";

        /// <summary>
        /// This parameter will not effect the saving result at all, it is present to provide 
        /// a sense of context
        /// </summary>
        public string TYPE = "POINT";

        /// <summary>
        /// The shape of the support
        /// </summary>
        public List<Curve> ANALYTICAL_MODEL = new List<Curve>();

        /// <summary>
        /// The positions at the ends of the support can have a connection, etc.
        /// </summary>
        public SupportState STATE = new SupportState();
    }
}
