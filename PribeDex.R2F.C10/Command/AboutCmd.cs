/*
 * Shows the add-in's about dialog from Revit. Execute builds AboutDlg with three fixed version
 * strings, waits for the dialog to close and returns Succeeded. The static properties give the
 * ribbon this command's label, tooltip and class name.
 */
using System;

using Autodesk.Revit;
using PribeDex.R2F.Common.Mapping;
using PribeDex.R2F.Common;
using System.Windows.Forms;

namespace PribeDex.R2F.C10.Command
{
    class AboutCmd : IExternalCommand
    {

        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(
            Autodesk.Revit.ExternalCommandData commandData,
            ref string message,
            Autodesk.Revit.ElementSet elements) {

            String revitVersion = "Revit Structure 2010";
            String pluginVersion = "1.2.003";
            String fdVersion = "1.2.1";

            AboutDlg dialog = new AboutDlg(revitVersion, pluginVersion, fdVersion);
            dialog.ShowDialog();
            return IExternalCommand.Result.Succeeded;
        }

        /// <summary>
        /// Full type name, which the ribbon pairs with the assembly path so Revit can locate and
        /// create this command.
        /// </summary>
        public static string ClassName {
            get { return typeof(AboutCmd).ToString(); }
        }

        public static string Name
        {
            get {
                return "About";
            }
        }

        public static string Text
        {
            get { return "About"; }
        }

        public static string ToolTip
        {
            get { return "Information about the Revit To FEM-Design Add-In"; }
        }

    }
}
