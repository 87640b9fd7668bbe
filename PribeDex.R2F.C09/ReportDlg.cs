/*
 * Shows the outcome of an export. A tree holds an errors root and a warnings root, each with one
 * child per report, and read-only boxes show the selected report's element id, category, type and
 * problem. SetData fills the lists that the tree and the handlers read, so it has to run before
 * the form is used. The six-argument overload also records an exported file and a version, so that
 * Done can start that program on the file. Show Element and a left double-click both parse the id
 * in the box and ask the active document to show that element.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Autodesk.Revit;
using PribeDex.R2F.Common;

namespace PribeDex.R2F.C09
{
    public partial class ReportDlg : Form
    {
        /// <summary>
        /// Keys of the two root nodes. SetData adds the roots under these keys, and the select
        /// handler tells roots from children by them.
        /// </summary>
        const string ERRORS = "Errors";
        const string WARNINGS = "Warnings";

        public ReportDlg()
        {
            InitializeComponent();
        }

        Autodesk.Revit.Application application = null;
        List<ReportResult> warningList = new List<ReportResult>();
        List<ReportResult> errorList = new List<ReportResult>();

        string exportedFile = string.Empty;

        public void SetData(List<ReportResult> errors, List<ReportResult> warnings, Autodesk.Revit.Application application, string resultText )
        {
            tbCategory.Clear();
            tbElementId.Clear();
            tbProblem.Clear();
            tbType.Clear();
            this.application = application;
            this.errorList = errors;
            this.warningList = warnings;
            this.lblResult.Text = resultText;
            // This is reset here, so a call to this overload alone leaves Done with no file;
            // File.Exists is false for an empty path, so nothing is launched.
            this.exportedFile = string.Empty;

            treeView1.Nodes.Clear();
            // The root text carries the count; for example, three errors give the label 3 Errors.
            treeView1.Nodes.Add(ERRORS, errorList.Count.ToString() + " Errors");
            treeView1.Nodes.Add(WARNINGS, warningList.Count.ToString() + " Warnings");

            foreach (ReportResult rr in errorList)
            {
                // Child nodes are keyed by the element id text and follow the list's order; the
                // select handler finds the result again by the node's index.
                treeView1.Nodes[ERRORS].Nodes.Add( rr.ElementId.ToString(), rr.ElementId.ToString() + ": " + rr.Category);
            }

            foreach (ReportResult rr in warningList)
            {
                treeView1.Nodes[WARNINGS].Nodes.Add(rr.ElementId.ToString(), rr.ElementId.ToString() + ": " + rr.Category);
            }
        }

        /// <summary>
        /// Set only by the six-argument overload and read only when Done is clicked.
        /// </summary>
        FD.Version versionToLaunch;
        
        public void SetData(List<ReportResult> errors, List<ReportResult> warnings, Autodesk.Revit.Application application, string resultText, string exportedFile, FD.Version version)
        {
            SetData(errors, warnings, application, resultText);
            this.exportedFile = exportedFile;
            this.versionToLaunch = version;
        }
        

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

            // Selecting a root clears the info boxes and disables Show, since a root stands for no
            // single element.
            if ((ERRORS == e.Node.Name) || (WARNINGS == e.Node.Name))
            {
                this.tbElementId.Clear();
                this.tbCategory.Clear();
                this.tbType.Clear();
                this.tbProblem.Clear();

                this.btnShow.Enabled = false;
                return;
            }
            
            this.btnShow.Enabled = true;

            // The parent's name decides which list is searched, and the node's index which entry,
            // so an element with two reports shows each of them.
            if (ERRORS == e.Node.Parent.Name)
            {
                foreach (ReportResult rr in errorList)
                {
                    if( errorList.IndexOf(rr) == e.Node.Index)
                    {
                        this.tbElementId.Text = rr.ElementId.ToString();
                        this.tbCategory.Text = rr.Category;
                        this.tbType.Text = rr.Type;
                        this.tbProblem.Text = rr.Problem;
                        break;
                    }
                }
            }
            else if (WARNINGS == e.Node.Parent.Name)
            {
                foreach (ReportResult rr in warningList)
                {
                    if (warningList.IndexOf(rr) == e.Node.Index)
                    {
                        this.tbElementId.Text = rr.ElementId.ToString();
                        this.tbCategory.Text = rr.Category;
                        this.tbType.Text = rr.Type;
                        this.tbProblem.Text = rr.Problem;
                        break;
                    }
                }
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            string fdExecutable;

            // The program is launched only when the exported file exists and an install directory
            // for the recorded version is found. In every case the form is then hidden rather than
            // closed, so SetData can refill it later.
            if (System.IO.File.Exists(exportedFile))
            {
                if (FD.GetInstallDirectory(versionToLaunch, out fdExecutable))
                {
                    FD.Launch(fdExecutable, exportedFile);
                }
            }

            this.Hide();
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.tbElementId.Text)) return;

            Autodesk.Revit.ElementId id = new Autodesk.Revit.ElementId();

            try
            {
                // If parsing fails, TryParse leaves the value at 0. Any exception from
                // ShowElements is swallowed, so the dialog stays open and usable.
                int.TryParse(this.tbElementId.Text, out id.Value);
                application.ActiveDocument.ShowElements(ref id);
            }
            catch
            {   
            }
          
       }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only the left button acts. The id comes from the box that the select handler filled,
            // so double-clicking a root, which clears the box, does nothing.
            if (MouseButtons.Left != e.Button ) return;

            if (String.IsNullOrEmpty(this.tbElementId.Text)) return;

            Autodesk.Revit.ElementId id = new Autodesk.Revit.ElementId();
            try
            {
                int.TryParse(this.tbElementId.Text, out id.Value);
                application.ActiveDocument.ShowElements(ref id);
            }
            catch
            {   
            }
        }
    }
}
