/*
 * Three ribbon commands, each building an Exporter on the current Revit application and turning
 * its boolean Start result into Succeeded or Failed. R2FExportCmd calls Start with no version, for
 * export to a file. R2FLaunch800Cmd and R2FLaunch900Cmd pass FD800 or FD900 instead. Each class
 * also carries the static Name, Text, ToolTip and ClassName that FDMenu reads to build its
 * pulldown items; FDMenu adds the two launch buttons only for installed versions.
 */
using System;
using Autodesk.Revit;
using System.Windows.Forms;
using PribeDex.R2F.Common;

namespace PribeDex.R2F.C10.Command {
    class R2FExportCmd : Autodesk.Revit.IExternalCommand {

        #region IExternalCommand Members

        public Autodesk.Revit.IExternalCommand.Result Execute(Autodesk.Revit.ExternalCommandData commandData, ref string message, Autodesk.Revit.ElementSet elements) {

            Exporter exporter = new Exporter(commandData.Application);
            // A false result from Start becomes Failed; message is left unset, so Revit receives
            // no text with the failure.
            return exporter.Start() ? Autodesk.Revit.IExternalCommand.Result.Succeeded
                                    : Autodesk.Revit.IExternalCommand.Result.Failed;

        }

        #endregion

        /// <summary>
        /// Namespace-qualified type name, which Revit needs in order to load the command from the
        /// assembly.
        /// </summary>
        public static string ClassName {
            get { return typeof(R2FExportCmd).ToString(); }
        }

        public static string Name {
            get { return "Export to FEM-Design"; }
        }

        public static string Text {
            get { return "Export to File"; }
        }

        public static string ToolTip {
            get { return "Export elements to a file, which can be imported to FEM-Design"; }
        }
    }


    /// <summary>
    /// Same as the file export, but passes FD800 to Start; FDMenu shows it only when that version
    /// is installed.
    /// </summary>
    class R2FLaunch800Cmd : Autodesk.Revit.IExternalCommand {

        #region IExternalCommand Members

        public Autodesk.Revit.IExternalCommand.Result Execute(Autodesk.Revit.ExternalCommandData commandData, ref string message, Autodesk.Revit.ElementSet elements) {

            Exporter exporter = new Exporter(commandData.Application);
            return exporter.Start(FD.Version.FD800) ? Autodesk.Revit.IExternalCommand.Result.Succeeded
                                    : Autodesk.Revit.IExternalCommand.Result.Failed;

        }

        #endregion

        public static string ClassName {
            get { return typeof(R2FLaunch800Cmd).ToString(); }
        }

        public static string Name {
            get { return "Export to FEM-Design 8.0"; }
        }

        public static string Text {
            get { return "Export to FEM-Design 8.0"; }
        }

        public static string ToolTip {
            get { return "Export elements to FEM-Design 8.0"; }
        }
    }

    /// <summary>
    /// Counterpart of R2FLaunch800Cmd that passes FD900, and is added to the ribbon only when that
    /// version is installed.
    /// </summary>
    class R2FLaunch900Cmd : Autodesk.Revit.IExternalCommand {

        #region IExternalCommand Members

        public Autodesk.Revit.IExternalCommand.Result Execute(Autodesk.Revit.ExternalCommandData commandData, ref string message, Autodesk.Revit.ElementSet elements) {

            Exporter exporter = new Exporter(commandData.Application);
            return exporter.Start(FD.Version.FD900) ? Autodesk.Revit.IExternalCommand.Result.Succeeded
                                    : Autodesk.Revit.IExternalCommand.Result.Failed;

        }

        #endregion

        public static string ClassName {
            get { return typeof(R2FLaunch900Cmd).ToString(); }
        }

        public static string Name {
            get { return "Export to FEM-Design 9.0"; }
        }

        public static string Text {
            get { return "Export to FEM-Design 9.0"; }
        }

        public static string ToolTip {
            get { return "Export elements to FEM-Design 9.0"; }
        }
    }

}
