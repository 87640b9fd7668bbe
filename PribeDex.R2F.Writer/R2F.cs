/*
 * Holds a version string and lists of slabs, sections and supports, and writes them as one XML
 * document to a file.
 */
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
namespace PribeDex.R2F.Writer
{
	[XmlRoot(ElementName = "R2F")]
	public class R2F
	{
		public const string FILE_VERSION = "1.2.1";
		/// <summary>
		/// Order fixes the element sequence as Version, Slabs, Sections, Supports.
		/// </summary>
		[XmlElement("Version", Order = 0)]
		public string Version = FILE_VERSION;
		[XmlArray("Slabs", Order = 1)]
		public List<Slab> Slabs = new List<Slab>();
		[XmlArray("Sections", Order = 2)]
		public List<Section> Sections = new List<Section>();
		[XmlArray("Supports", Order = 3)]
		public List<Support> Supports = new List<Support>();
		public R2F()
		{
		}
		public void Serialize(string path)
		{
			// Passing false overwrites any existing file, and Encoding.Unicode writes UTF-16.
			using (var writer = new StreamWriter(path, false, Encoding.Unicode))
			{
				// GetType makes a derived class serialize its own fields too.
				var serializer = new XmlSerializer(this.GetType());

				serializer.Serialize(writer, this);
			}
		}
	}
}
