/*
 * Opens the export settings dialog from the ribbon and maps its result onto Revit's: OK gives
 * Succeeded, and any other way of closing it gives Cancelled. The static properties supply the
 * stacked button's name, label, tooltip and class name.
 */
using Autodesk.Revit;
using PribeDex.R2F.Common.Mapping;
using PribeDex.R2F.Common;
using System.Windows.Forms;

namespace PribeDex.R2F.C10.Command
{
    class FDSettingsCmd : IExternalCommand
    {

        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(
            Autodesk.Revit.ExternalCommandData commandData,
            ref string message,
            Autodesk.Revit.ElementSet elements)
        {

            ExportSettingsDlg dialog = new ExportSettingsDlg();            
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return IExternalCommand.Result.Cancelled;
            }

            return IExternalCommand.Result.Succeeded;
        }

        /// <summary>
        /// Type name that FDMenu pairs with the assembly path to register this command.
        /// </summary>
        public static string ClassName
        {
            get { return typeof(FDSettingsCmd).ToString(); }
        }

        public static string Name
        {
            get
            {
                return "Export Settings";
            }
        }

        public static string Text
        {
            get { return "Settings"; }
        }

        public static string ToolTip
        {
            get { return "FEM-Design Export Settings"; }
        }

    }
}
