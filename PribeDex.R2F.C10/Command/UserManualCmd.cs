/*
 * Opens the user manual by finding a PDF in the add-in assembly's folder and starting it with the
 * shell's default handler. If no file matches, or anything throws, the command shows a message box
 * instead.
 */
using System;

using Autodesk.Revit;
using PribeDex.R2F.Common.Mapping;
using PribeDex.R2F.Common;
using System.Windows.Forms;
using System.Diagnostics;

namespace PribeDex.R2F.C10.Command
{
    class UserManualCmd : IExternalCommand
    {

        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(
            Autodesk.Revit.ExternalCommandData commandData,
            ref string message,
            Autodesk.Revit.ElementSet elements)
        {
           
            // A failure while listing the folder or starting the file shows the same message as
            // finding no PDF.
            try
            {
                // Only the folder holding this assembly is searched, not its subfolders.
                String path = System.IO.Path.GetDirectoryName(this.GetType().Assembly.Location);
                String[] fileNames = System.IO.Directory.GetFiles(path);

                foreach (String file in fileNames)
                {
                    // This matches any path containing ".pdf", and the first match in GetFiles
                    // order is opened. That order is not guaranteed, so with several PDFs the file
                    // chosen may vary.
                    if (file.Contains(".pdf"))
                    {
                        Process.Start(file);
                        return IExternalCommand.Result.Succeeded;
                    }
                }

                MessageBox.Show("Couldn't locate User Manual");
                
            }
            catch
            {
                MessageBox.Show("Couldn't locate User Manual");
            }

            // Succeeded is returned even when no manual was opened.
            return IExternalCommand.Result.Succeeded;
        }

        public static string ClassName
        {
            get { return typeof(UserManualCmd).ToString(); }
        }

        public static string Name
        {
            get
            {
                return "User Manual";
            }
        }

        public static string Text
        {
            get { return "User Manual"; }
        }

        public static string ToolTip
        {
            get { return "View User Manual"; }
        }

    }
}
