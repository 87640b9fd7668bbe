/*
 * Collects error and warning results for model elements through static methods that share one
 * private instance, then hands both lists to a report dialog for display. Callers add entries with
 * the two create methods, show the dialog with one of the two overloads, and call ClearReports
 * before the next run, because entries stay in the lists until cleared. When the dialog is
 * disposed, a new one is created and subscribed, so the next show call gets a live window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit;
using PribeDex.R2F.Common;
using Application = Autodesk.Revit.Application;
using Version = PribeDex.R2F.Common.FD.Version;

namespace PribeDex.R2F.C09
{
    /// <summary>
    /// This class is an singleton implementation
    /// </summary>
    public class ReportManager
    {
        private ReportDlg reportDialog;
        //lists containing all errors and warnings
        //from the import of one Analytical Model
        private List<ReportResult> errors = new List<ReportResult>();
        private List<ReportResult> warnings = new List<ReportResult>();

        #region singleton related

        /// <summary>
        /// Built once when the type is initialized; the private constructor keeps other code from
        /// creating a second instance.
        /// </summary>
        private static readonly ReportManager instance = new ReportManager();

        private ReportManager()
        {
            reportDialog = new ReportDlg();
            reportDialog.Disposed += new EventHandler(reportDialog_Disposed);
        }

        /// <summary>
        /// A form shown with Show is disposed when it closes, so this replaces it and subscribes
        /// the same handler again, keeping later ShowResultDialog calls from using a disposed form.
        /// </summary>
        private void reportDialog_Disposed(object sender, EventArgs e)
        {
            reportDialog = new ReportDlg();
            reportDialog.Disposed += new EventHandler(reportDialog_Disposed);
        }

        #endregion

        public static void ShowResultDialog(Application application, string resultText)
        {
            instance.reportDialog.SetData(
                instance.errors, 
                instance.warnings, 
                application, 
                resultText
                );
            // Show is modeless, so this returns at once without waiting for the dialog to close.
            instance.reportDialog.Show();
        }

        /// <summary>
        /// Works like the overload above, but also passes the exported file and the version to the
        /// dialog.
        /// </summary>
        public static void ShowResultDialog(
            Application application, 
            string resultText, 
            string exportedFile, 
            Version version)
        {
            instance.reportDialog.SetData(
                instance.errors, 
                instance.warnings, 
                application, 
                resultText,
                exportedFile,
                version
                );
            instance.reportDialog.Show();
        }

        public static void ClearReports()
        {
            instance.errors.Clear();
            instance.warnings.Clear();
        }

        public static void CreateErrorReport(Element element, string problem)
        {
            // The element must have a category and an object type; if either is null, this throws
            // before anything is recorded.
            int elementId = element.Id.Value;
            string elementCategory = element.Category.Name;
            string elementType = element.ObjectType.Name;

            // crete errorreport object
            // add to errors list
            ReportResult error = new ReportResult(elementId, elementCategory, elementType, problem);

            instance.errors.Add(error);
        }

        public static void CreateWarningReport(Element element, string problem)
        {
            int elementId = element.Id.Value;
            string elementCategory = element.Category.Name;
            string elementType = element.ObjectType.Name;

            // create warningreport object
            // add to warnings list
            ReportResult warning = new ReportResult(elementId, elementCategory, elementType, problem);

            instance.warnings.Add(warning);
        }

        /// <summary>
        /// Returns the most recently added error, or null when there are none; for example, with
        /// two errors, Count is 2 and index 1 is returned.
        /// </summary>
        public static ReportResult GetLastErrorReport()
        {
            if (instance.errors.Count > 0)
                return instance.errors[instance.errors.Count - 1];
            return null;
        }

        /// <summary>
        /// Message texts that callers can pass as the problem argument to the create methods.
        /// </summary>
        public class ErrorsAndWarnings
        {
            public const string NO_VALID_MATERIAL = "No valid material found";
            public const string NO_MATERIAL_COLLECTION = "No material collection";
            public const string SET_TO_MATERIAL_DEFAULT = "Material set to default \"N\\A\"";

            public const string NO_VALID_ANALYTICAL_MODEL = "No valid analytical model found";
            public const string FAILED_ANALYTICAL_MODEL = "Failed in retrieving analytical model";
            public const string NOT_FOR_ANALYSIS = "Not for Analyis";
            public const string NONE_BEARING_WALL = "None Bearing Wall";
        }
    }
}
