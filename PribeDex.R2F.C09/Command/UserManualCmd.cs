using System;
using System.Windows.Forms;
using System.IO;

namespace PribeDex.R2F.C09.Command
{
    class UserManualCmd : Autodesk.Revit.IExternalCommand
    {
        /// <summary>
        /// Opens the first file in the add-in's own folder whose full path contains ".pdf".
        /// </summary>
        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(Autodesk.Revit.ExternalCommandData commandData, ref string message, Autodesk.Revit.ElementSet elements)
        {
            try
            {
                string path = Path.GetDirectoryName(GetType().Assembly.Location);
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    // This is a substring test on the whole path, so a folder name containing
                    // ".pdf" would also match. File order comes from the file system.
                    if (file.Contains(".pdf"))
                    {
                        System.Diagnostics.Process.Start(file);
                        break;
                    }
                }
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Couldn't locate User Manual");
            }

            // Succeeded is returned even when the manual could not be opened.
            return Autodesk.Revit.IExternalCommand.Result.Succeeded;
        }

        #region Properties
        /// <summary>
        ///  Returns a string equal to the class attribute Name.
        /// </summary>
        public static string Name
        {
            get { return "User Manual"; }
        }

        /// <summary>
        ///  Returns a string equal to the class attribute Text.  
        /// </summary>
        public static string Text
        {
            get { return "User Manual"; }// Shown at Command Manager floating toolbar
        }

        /// <summary>
        ///  Returns a string containing the ClassGetter.  
        /// </summary>
        public static string ClassName
        {
            get { return typeof(UserManualCmd).ToString(); }// return the full name of this class
        }

        public static string ToolTip { get { return "View User Manual"; } }
        #endregion
    }
}
