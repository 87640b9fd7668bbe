using Autodesk.Revit;

namespace PribeDex.R2F.C09.Command
{
    /// <summary>
    /// Plain export with no version argument. Its Text matches the Export menu's file button.
    /// </summary>
    class R2FExportCmd : IExternalCommand
    {
        #region IExternalCommand Members
        public IExternalCommand.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Exporter exporter = new Exporter(commandData.Application);
            // The command result follows Start only; any message for the user is left to the
            // exporter.
            if (exporter.Start())
            {
                return IExternalCommand.Result.Succeeded;
            }

            else
                return IExternalCommand.Result.Failed;
        }

        #endregion

        #region Properties
        /// <summary>
        ///  Returns a string equal to the class attribute Name.  
        /// </summary>
        public static string Name
        {
            // Name is not used for menu wiring here; the menus and toolbar use Text, ClassName and
            // ToolTip.
            get { return  "Export to FEM-Design"; }
        }

        /// <summary>
        ///  Returns a string equal to the class attribute Text.  
        /// </summary>
        public static string Text
        {
            get { return "Export to File"; }
        }

        /// <summary>
        ///  Returns a string containing the ClassGetter.  
        /// </summary>
        public static string ClassName
        {
            get { return typeof(R2FExportCmd).ToString(); }// return the full name of this class
        }

        public static string ToolTip { get { return "Export elements to file"; } }
        #endregion
    }
}
