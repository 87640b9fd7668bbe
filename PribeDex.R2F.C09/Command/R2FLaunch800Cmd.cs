using System;
using Autodesk.Revit;
using PribeDex.R2F.Common;
using System.Windows.Forms;

namespace PribeDex.R2F.C09.Command
{
    /// <summary>
    /// Exports straight into FEM-Design 8.0. The menu only offers this command when that version is
    /// detected at startup.
    /// </summary>
    class R2FLaunch800Cmd : IExternalCommand
    {
        #region IExternalCommand Members
        public IExternalCommand.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Exporter exporter = new Exporter(commandData.Application);
            // Failed is returned when Start reports false for this version, and message stays
            // empty.
            if (!exporter.Start(FD.Version.FD800))
            {
                return IExternalCommand.Result.Failed;
            }
            return IExternalCommand.Result.Succeeded;
        }

        #endregion

        #region Properties
        /// <summary>
        ///  Returns a string equal to the class attribute Name.  
        /// </summary>
        public static string Name
        {
            get { return "Export to FEM-Design 8.0"; }
        }

        /// <summary>
        ///  Returns a string equal to the class attribute Text.  
        /// </summary>
        public static string Text
        {
            get { return "Export to FEM-Design 8.0"; }
        }

        /// <summary>
        ///  Returns a string containing the ClassGetter.  
        /// </summary>
        public static string ClassName
        {
            // The full type name is passed to the menu as the class Revit instantiates, so a
            // rename or namespace move changes it.
            get { return typeof(R2FLaunch800Cmd).ToString(); }// return the full name of this class
        }

        public static string ToolTip { get { return "Export elements to FEM-Design 8.0"; } }
        #endregion
    }
}
