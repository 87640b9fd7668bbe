using System;
using Autodesk.Revit;
using PribeDex.R2F.Common;

namespace PribeDex.R2F.C09.Command
{
    /// <summary>
    /// Same as the 8.0 launcher but aimed at 9.0. The menu shows it only when 9.0 is installed.
    /// </summary>
    class R2FLaunch900Cmd : IExternalCommand
    {
        #region IExternalCommand Members
        public IExternalCommand.Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Exporter exporter = new Exporter(commandData.Application);
            // Only the version argument differs from R2FLaunch800Cmd; keep the two in step.
            if (!exporter.Start(FD.Version.FD900))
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
            get { return "Export to FEM-Design 9.0"; }
        }

        /// <summary>
        ///  Returns a string equal to the class attribute Text.  
        /// </summary>
        public static string Text
        {
            get { return "Export to FEM-Design 9.0"; }
        }

        /// <summary>
        ///  Returns a string containing the ClassGetter.  
        /// </summary>
        public static string ClassName
        {
            // Registered as the menu button's class name, so it must stay the type's full name.
            get { return typeof(R2FLaunch900Cmd).ToString(); }// return the full name of this class
        }

        public static string ToolTip { get { return "Export elements to FEM-Design 9.0"; } }
        #endregion
    }
}
