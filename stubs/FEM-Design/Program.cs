// Stand-in for FEM-Design's fd3dstruct.exe, which R2F starts as: fd3dstruct.exe "/s <script> ".
// FEM-Design itself is an analysis program and is not rebuilt: this reads the fdscript, opens
// the .r2f file its cmdopen names, and writes to the script's logfile that it opened it and how
// many slabs, sections and supports it holds. Nothing else.
using System;
using System.IO;
using System.Xml;

namespace FEMDesign
{
    internal class Program
    {
        private static int Main(string[] args)
        {
            string script = string.Join(" ", args).Trim();
            if (!script.StartsWith("/s"))
            {
                Console.Error.WriteLine("Usage: fd3dstruct \"/s <script>\"");
                return 1;
            }
            script = script.Substring(2).Trim();

            XmlDocument fdscript = new XmlDocument();
            fdscript.Load(script);
            string logFile = fdscript.SelectSingleNode("/fdscript/fdscriptheader/logfile").InnerText;
            string fileName = fdscript.SelectSingleNode("/fdscript/cmdopen/filename").InnerText;

            XmlDocument model = new XmlDocument();
            model.Load(fileName);
            string log = "Opened " + fileName + Environment.NewLine +
                "Slabs: " + Count(model, "Slabs") + Environment.NewLine +
                "Sections: " + Count(model, "Sections") + Environment.NewLine +
                "Supports: " + Count(model, "Supports") + Environment.NewLine;
            File.WriteAllText(logFile, log);
            Console.Write(log);
            return 0;
        }

        private static int Count(XmlDocument model, string list)
        {
            XmlNode node = model.DocumentElement[list];
            return null == node ? 0 : node.ChildNodes.Count;
        }
    }
}
