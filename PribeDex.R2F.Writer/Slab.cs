using System.Collections.Generic;
using System.Linq;

namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// Describes a surface in space that represents a slab for the analysis/representing model.
    /// </summary>
    public class Slab
    {
        /// <summary>
        /// The id of the slab. When using this library to save, the id parameter will be determined before saving; 
        /// Changes to it won't affect the save
        /// </summary>
        public string ID = "0000";

        /// <summary>
        /// This parameter will not effect the saving result at all, it is present to provide 
        /// a sense of context
        /// </summary>
        public string CATEGORY = "Slab";

        /// <summary>
        /// This parameter will not effect the saving result at all, it is present to provide 
        /// a sense of context
        /// </summary>
        public string TYPE = "Basic Slab";

        /// <summary>
        /// The material that the slab is constructed from.
        /// </summary>
        public Material MATERIAL = new Writer.Material();

        /// <summary>
        /// A closed curve, list (of lines) representing a polygon in 3d space, cannot be an array; all internal curves should be closed
        /// to make sense (e.g. like a doughtnut)
        /// </summary>
        public List<Curve> ANALYTICAL_MODEL = new List<Curve>();
    }
}
