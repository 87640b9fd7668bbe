/*
 * Collects per-element errors and warnings during an export and shows them in one report dialog. A
 * single private instance holds both lists and the dialog, and all the static methods work through
 * it. Reports accumulate until ClearReports runs, so they must be cleared before each export or
 * earlier results show again. The dialog is modeless, and a fresh one replaces it whenever it is
 * disposed.
 */
using System;
using PribeDex.R2F.Common;
using System.Collections.Generic;

namespace PribeDex.R2F.C10 {
    public class ReportManager {

        /// <summary>
        /// Fixed texts meant for the problem argument of the report methods.
        /// </summary>
        public class ErrorsAndWarnings {

            public const string NO_VALID_MATERIAL = "No valid material found";
            public const string NO_MATERIAL_COLLECTION = "No material collection";
            public const string SET_TO_MATERIAL_DEFAULT = "Material set to default \"N\\A\"";

            public const string NO_VALID_ANALYTICAL_MODEL = "No valid analytical model found";
            public const string FAILED_ANALYTICAL_MODEL = "Failed in retrieving analytical model";
            
            public const string NOT_FOR_ANALYSIS = "Not for Analyis";
            
            public const string NONE_BEARING_WALL = "None Bearing Wall";
            

        }

        /// <summary>
        /// Created on first use of the class, which also creates the first dialog.
        /// </summary>
        private static readonly ReportManager instance = new ReportManager();
             
        ReportDlg reportDialog;

        List<ReportResult> errors = new List<ReportResult>();
        List<ReportResult> warnings = new List<ReportResult>();

        private ReportManager() {
            reportDialog = new ReportDlg();
            reportDialog.Disposed += new EventHandler(reportDialog_Disposed);
        }

        /// <summary>
        /// Once a shown dialog is closed and disposed, a new one is built and hooked the same way,
        /// so the next ShowResultDialog has a live form.
        /// </summary>
        void reportDialog_Disposed(object sender, EventArgs e) {
            reportDialog = new ReportDlg();
            reportDialog.Disposed += new EventHandler(reportDialog_Disposed);
        }

        public static void ShowResultDialog(Autodesk.Revit.Application application, String resultText) {
            // Show is modeless, so this returns without waiting for the dialog to close.
            instance.reportDialog.SetData(instance.errors, instance.warnings, application, resultText);
            instance.reportDialog.Show();
        }

        public static void ShowResultDialog(Autodesk.Revit.Application application, String resultText, String exportedFile, FD.Version version) {
            instance.reportDialog.SetData(instance.errors, instance.warnings, application, resultText, exportedFile, version);
            instance.reportDialog.Show();
        }

        public static void ClearReports() {
            instance.errors.Clear();
            instance.warnings.Clear();
        }
       
        /// <summary>
        /// Id, category name and type name are read straight from the element, so a null Category
        /// or ObjectType throws here.
        /// </summary>
        public static void CreateErrorReport(Autodesk.Revit.Element element, String problem) {
            
            instance.errors.Add(new ReportResult(
                                    element.Id.Value, 
                                    element.Category.Name,
                                    element.ObjectType.Name,
                                    problem));
        }

        public static void CreateWarningReport(Autodesk.Revit.Element element, String problem) {
            
            instance.warnings.Add(new ReportResult(
                                    element.Id.Value, 
                                    element.Category.Name,
                                    element.ObjectType.Name, 
                                    problem));
        }

        /// <summary>
        /// Latest error recorded, or null when there are none.
        /// </summary>
        public static ReportResult GetLastErrorReport() {
            if (instance.errors.Count > 0) {
                return instance.errors[instance.errors.Count - 1];
            }
            return null;
        }
    }
}
