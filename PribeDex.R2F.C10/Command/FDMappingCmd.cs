/*
 * Opens the material and profile mapping dialog for one FEM-Design version. The version defaults
 * to FD800. When both versions are installed, the user picks one; when only FD900 is installed, it
 * is used. The dialog receives the fetcher's GetMaterialAndProfiles as a callback, so it reads
 * Revit materials and profiles through this command's application.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit;
using PribeDex.R2F.Common.Mapping;
using PribeDex.R2F.Common;
using System.Windows.Forms;

namespace PribeDex.R2F.C10.Command
{
    class FDMappingCmd : IExternalCommand
    {

        Autodesk.Revit.IExternalCommand.Result Autodesk.Revit.IExternalCommand.Execute(
            Autodesk.Revit.ExternalCommandData commandData, 
            ref string message, 
            Autodesk.Revit.ElementSet elements) 
        {

            //initialize classes:
            Fetcher fetcher = new Fetcher(commandData.Application);

            // FD800 also stays the choice when only it is installed, and when neither version is
            // installed.
            PribeDex.R2F.Common.FD.Version ver = FD.Version.FD800;
            if (FD.IsVersionInstalled(FD.Version.FD800) && FD.IsVersionInstalled(FD.Version.FD900))
            {
                ChooseVersionDlg versionDialog = new ChooseVersionDlg();
                // Closing the dialog without choosing a version cancels the command.
                if (versionDialog.ShowDialog() != DialogResult.OK)
                {
                    return IExternalCommand.Result.Cancelled;
                }
                ver = versionDialog.Version;
            }
            else
            {
                if (FD.IsVersionInstalled(FD.Version.FD900))
                {
                    ver = FD.Version.FD900;
                }
            }           

            // Passing fetcher.GetMaterialAndProfiles as a delegate lets the dialog read from Revit
            // without being handed the Revit application itself.
            FDMappingDlg mappingDlg = new FDMappingDlg( new Action<List<List<string>>>(fetcher.GetMaterialAndProfiles), ver);
            mappingDlg.ShowDialog();

            // Once the version is known, reports success however the dialog was closed.
            return IExternalCommand.Result.Succeeded;
        }

        public static string ClassName
        {
            get { return typeof(FDMappingCmd).ToString(); }
        }

        public static string Name
        {
            get {
                return "Material & Profile Mapping";
            }
        }

        public static string Text
        {
            get { return "Mapping"; }
        }

        public static string ToolTip
        {
            get { return "Map Revit Materials and Profiles to FEM-Design."; }
        }
    }
}
