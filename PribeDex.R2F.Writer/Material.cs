using System;

namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// Describes a material, slabs, surfaces, sections, basically every object must contain a material component.
    /// </summary>
    public class Material
    {
        /// <summary>
        /// The number width or thickness of the material that is being described
        /// </summary>
        public double Thickness;

        /// <summary>
        /// The type of material. Possible entries;
        /// Negative    0
        /// Concrete    1
        /// Timber      2
        /// Polymer     3
        /// Ceramic     4
        /// Metal       5
        /// </summary>
        public int Type = -1;
        
        /// <summary>
        /// The name of the type of material, this will not effect the file printing/saving at all.
        /// </summary>
        public string MaterialName = "N/A";
    }
}
