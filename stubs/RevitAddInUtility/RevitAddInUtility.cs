// Stand-in for Revit's RevitAddInUtility (namespace Autodesk.RevitAddIns), which only a Revit
// install carries. It holds the members RegisterR2F calls and nothing more: the installed Revit
// products are the folders CommonApplicationData\Autodesk\Revit\Addins\<year> found on this
// machine, and a manifest is written as the XML that Revit reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Autodesk.RevitAddIns
{
    /// <summary>
    /// One installed Revit product: its name and the folder it loads all users' add-ins from.
    /// </summary>
    public class RevitProduct
    {
        private readonly string name;
        private readonly string allUsersAddInFolder;

        public RevitProduct(string name, string allUsersAddInFolder)
        {
            this.name = name;
            this.allUsersAddInFolder = allUsersAddInFolder;
        }

        public string Name
        {
            get { return name; }
        }

        public string AllUsersAddInFolder
        {
            get { return allUsersAddInFolder; }
        }
    }

    public static class RevitProductUtility
    {
        /// <summary>
        /// One product, named "Autodesk Revit &lt;year&gt;", for each add-in folder that exists.
        /// </summary>
        public static List<RevitProduct> GetAllInstalledRevitProducts()
        {
            List<RevitProduct> products = new List<RevitProduct>();
            string addins = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Path.Combine("Autodesk", Path.Combine("Revit", "Addins")));
            if (!Directory.Exists(addins))
                return products;

            string[] folders = Directory.GetDirectories(addins);
            Array.Sort(folders, StringComparer.Ordinal);
            foreach (string folder in folders)
            {
                products.Add(new RevitProduct("Autodesk Revit " + Path.GetFileName(folder), folder));
            }
            return products;
        }
    }

    /// <summary>
    /// An external application entry of a manifest.
    /// </summary>
    public class RevitAddInApplication
    {
        public string Name;
        public string Assembly;
        public Guid AddInId;
        public string FullClassName;
        public string VendorId;

        public RevitAddInApplication(string name, string assembly, Guid addInId, string fullClassName, string vendorId)
        {
            Name = name;
            Assembly = assembly;
            AddInId = addInId;
            FullClassName = fullClassName;
            VendorId = vendorId;
        }
    }

    public class RevitAddInManifest
    {
        private readonly List<RevitAddInApplication> addInApplications = new List<RevitAddInApplication>();

        public List<RevitAddInApplication> AddInApplications
        {
            get { return addInApplications; }
        }

        public void SaveAs(string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                writer.WriteStartElement("RevitAddIns");
                foreach (RevitAddInApplication application in addInApplications)
                {
                    writer.WriteStartElement("AddIn");
                    writer.WriteAttributeString("Type", "Application");
                    writer.WriteElementString("Name", application.Name);
                    writer.WriteElementString("Assembly", application.Assembly);
                    writer.WriteElementString("AddInId", application.AddInId.ToString());
                    writer.WriteElementString("FullClassName", application.FullClassName);
                    writer.WriteElementString("VendorId", application.VendorId);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }
    }
}
