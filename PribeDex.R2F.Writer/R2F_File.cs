using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// Contains all objects and properties that must be within an R2F file.
    /// </summary>
    public class R2F_File
    {
        /// <summary>
        /// The current file version of the R2F files.
        /// </summary>
        public const string FILE_VERSION = "1.2.1";

        /// <summary>
        /// The version of the file. It is presented as an ID-string. A change in this will not effect the saved output.
        /// </summary>
        public string Version = FILE_VERSION;

        /// <summary>
        /// A list containing all slabs in the design.
        /// </summary>
        public List<Slab> Slabs = new List<Slab>();

        /// <summary>
        /// A list containing all sections in the design.
        /// </summary>
        public List<Section> Sections = new List<Section>();

        /// <summary>
        /// A list containing all supports in the design.
        /// </summary>
        public List<Support> Supports = new List<Support>();

        /// <summary>
        /// Saves file data from this object to a path using the encoding pattern UTF-16 (Unicode)
        /// </summary>
        /// <param name="path">The path to save the file to</param>
        public void Save(string path)
        {
            // Encoding.Unicode writes UTF-16 little-endian with a byte order mark, and append is
            // false, so an existing file at this path is always overwritten rather than extended.
            // The writer is closed even when Serialize throws, so the file is not left locked.
            using (TextWriter text = new StreamWriter(path, false, System.Text.Encoding.Unicode))
            {
                // The serializer is built from the runtime type, so a subclass of R2F_File is
                // written with its own public fields too.
                XmlSerializer serializer = new XmlSerializer(GetType());

                serializer.Serialize(text, this);
            }
        }
    }
}
