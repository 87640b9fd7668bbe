using PribeDex.R2F.Common;

namespace PribeDex.R2F.C09.Command
{
    /// <summary>
    /// Shows the about box. The host name and version strings are fixed here and must be edited by
    /// hand for a new build.
    /// </summary>
    internal class AboutCmd : Autodesk.Revit.IExternalCommand
    {
        #region Methods
        /// <summary>
        /// Always returns Succeeded, whatever the dialog outcome.
        /// </summary>
        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(Autodesk.Revit.ExternalCommandData commandData, ref string message, Autodesk.Revit.ElementSet elements)
        {
            AboutDlg dlg = new AboutDlg("Revit Structure 2009", "1.2.003", "1.2.1");
            dlg.ShowDialog();

            return Autodesk.Revit.IExternalCommand.Result.Succeeded;
        }

        #endregion

        #region Properties
        /// <summary>
        ///  Returns a string equal to the class attribute Name.
        /// </summary>
        public static string Name
        {
            get { return "About"; }
        }

        /// <summary>
        ///  Returns a string equal to the class attribute Text.  
        /// </summary>
        public static string Text
        {
            get { return "About"; }// Shown at Command Manager floating toolbar
        }

        /// <summary>
        ///  Returns a string containing the ClassGetter.  
        /// </summary>
        public static string ClassName
        {
            get { return typeof(AboutCmd).ToString(); }// return the full name of this class
        }

        public static string ToolTip { get { return "Information about the Revit To FEM-Design Add-In"; } }
        #endregion
    }
}
