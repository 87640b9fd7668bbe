using System;
using PribeDex.R2F.Common.Mapping;
using System.Windows.Forms;

namespace PribeDex.R2F.C09.Command
{
    /// <summary>
    /// Opens material and profile mapping for the FEM-Design version the user is working with.
    /// </summary>
    class FDMappingCmd:Autodesk.Revit.IExternalCommand
    {
        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(Autodesk.Revit.ExternalCommandData commandData, ref string message, Autodesk.Revit.ElementSet elements)
        {
            Fetcher fetcher = new Fetcher(commandData.Application);
            // Defaults to 8.0, which also applies when no version is installed at all.
            PribeDex.R2F.Common.FD.Version version = PribeDex.R2F.Common.FD.Version.FD800;

            // The user is asked only when both versions are present. Otherwise 9.0 is used if it
            // alone is installed, and 8.0 in every other case.
            if (PribeDex.R2F.Common.FD.IsVersionInstalled(PribeDex.R2F.Common.FD.Version.FD800) &&
                PribeDex.R2F.Common.FD.IsVersionInstalled(PribeDex.R2F.Common.FD.Version.FD900))
            {
                ChooseVersionDlg dlg = new ChooseVersionDlg();
                // Closing the dialog without choosing a version cancels the command.
                if (DialogResult.OK != dlg.ShowDialog())
                    return Autodesk.Revit.IExternalCommand.Result.Cancelled;
                version = dlg.Version; 
            }
            else if (PribeDex.R2F.Common.FD.IsVersionInstalled(PribeDex.R2F.Common.FD.Version.FD900))
            {
                version = PribeDex.R2F.Common.FD.Version.FD900;
            }

            // The fetch method is passed in without being called, so the dialog decides when
            // materials and profiles are read.
            FDMappingDlg mappingDlg = new FDMappingDlg(fetcher.GetMaterialAndProfiles, version);
            mappingDlg.ShowDialog();

            // Once the version is known, Succeeded is returned however the mapping dialog was
            // closed.
            return Autodesk.Revit.IExternalCommand.Result.Succeeded;
        }

        #region Properties
        /// <summary>
        ///  Returns a string equal to the class attribute Name.
        /// </summary>
        public static string Name
        {
            get { return "Material & Profile Mapping"; }
        }

        /// <summary>
        ///  Returns a string equal to the class attribute Text.  
        /// </summary>
        public static string Text
        {
            get { return "Mapping"; }// Shown at Command Manager floating toolbar
        }

        /// <summary>
        ///  Returns a string containing the ClassGetter.  
        /// </summary>
        public static string ClassName
        {
            get { return typeof(FDMappingCmd).ToString(); }// return the full name of this class
        }

        public static string ToolTip { get { return "Map Revit Materials and Profiles to FEM-Design."; } }
        #endregion
    }
}
