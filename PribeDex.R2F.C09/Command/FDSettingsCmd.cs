using System.Windows.Forms;
using PribeDex.R2F.Common;

namespace PribeDex.R2F.C09.Command
{
    /// <summary>
    /// Shows the export settings dialog. Any storing of settings is left to the dialog.
    /// </summary>
    class FDSettingsCmd : Autodesk.Revit.IExternalCommand
    {
        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(Autodesk.Revit.ExternalCommandData commandData, ref string message, Autodesk.Revit.ElementSet elements)
        {
            ExportSettingsDlg settings = new ExportSettingsDlg();
            DialogResult result = settings.ShowDialog();

            // Any result other than OK, including closing the window, is reported to Revit as
            // Cancelled.
            if (result != DialogResult.OK)
            {
                return Autodesk.Revit.IExternalCommand.Result.Cancelled;
            }

            return Autodesk.Revit.IExternalCommand.Result.Succeeded;
        }

        #region Properties
        /// <summary>
        ///  Returns a string equal to the class attribute Name.
        /// </summary>
        public static string Name
        {
            get { return "Export Settings"; }
        }

        /// <summary>
        ///  Returns a string equal to the class attribute Text.  
        /// </summary>
        public static string Text
        {
            get { return "Settings"; }// Shown at Command Manager floating toolbar
        }

        /// <summary>
        ///  Returns a string containing the ClassGetter.  
        /// </summary>
        public static string ClassName
        {
            get { return typeof(FDSettingsCmd).ToString(); }// return the full name of this class
        }

        public static string ToolTip { get { return "FEM-Design Export Settings"; } }
        #endregion
    }
}
