/*
 * Drives each add-in command as Revit would: the class is created by name from the C09 assembly,
 * or from the C10 one through the extern alias, and Execute is called with an application over the
 * sample document. Dialogs that a command opens are answered by handlers registered with
 * TestEnvironment.WhenShown before Run, because they appear during Execute. Each test has its own
 * TestEnvironment and its own sample document, both built when xUnit creates the instance, and it
 * checks the result code, the written files and the dialogs left open.
 */
extern alias C10;

using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit;
using PribeDex.R2F.C09;
using PribeDex.R2F.Common;
using RevitHost;
using Xunit;

namespace PribeDex.R2F.Tests
{
    /// <summary>
    /// Each command created by its class name and run through Execute on the sample document, as
    /// Revit runs it when its button is pressed; its dialogs are answered as a user would.
    /// </summary>
    public class CommandTests : IDisposable
    {
        private readonly TestEnvironment env = new TestEnvironment();
        /// <summary>
        /// Every Run in a test uses this same document, so a later check such as ShownElements sees
        /// what the command did to it.
        /// </summary>
        private readonly Document document = SampleDocument.Create();

        public void Dispose()
        {
            env.Dispose();
        }

        private IExternalCommand.Result Run(System.Reflection.Assembly addIn, string className)
        {
            // CreateInstance gives null for a class name it cannot find, and that null then fails
            // at Execute with a NullReferenceException.
            IExternalCommand command = (IExternalCommand)addIn.CreateInstance(className);
            // The message the command may set is not read, and the selection passed is empty.
            string message = string.Empty;
            return command.Execute(new ExternalCommandData(new Autodesk.Revit.Application(document)), ref message, new ElementSet());
        }

        private IExternalCommand.Result Run(string className)
        {
            // FDMenu only locates the C09 add-in assembly; the short name is completed under
            // PribeDex.R2F.C09.Command.
            return Run(typeof(FDMenu).Assembly, "PribeDex.R2F.C09.Command." + className);
        }

        [Fact]
        public void ExportToFileWritesTheFileNamedInTheSaveDialog()
        {
            string file = Path.Combine(env.Folder, "Tower.r2f");
            TestEnvironment.WhenShown("Save As", delegate(Form dialog)
            {
                // The file-name box is found as the combo box still showing "Sample" and is given
                // the full path; pressing Save then accepts it.
                foreach (Control control in dialog.Controls)
                {
                    if (control is ComboBox && control.Text == "Sample")
                        control.Text = file;
                }
                TestEnvironment.Press(dialog, "Save");
            });

            Assert.Equal(IExternalCommand.Result.Succeeded, Run("R2FExportCmd"));

            Assert.Equal(4, TestEnvironment.LoadXml(file).SelectNodes("/R2F_File/Slabs/Slab").Count);
            Assert.Equal("8 / 9 Elements exported!", TestEnvironment.Find<Label>(TestEnvironment.OpenForm("Export Result")).Text);

            // A second run that cancels the dialog gives Failed, and the folder still holds only
            // Tower.r2f.
            TestEnvironment.WhenShown("Save As", delegate(Form dialog) { TestEnvironment.Press(dialog, "Cancel"); });
            Assert.Equal(IExternalCommand.Result.Failed, Run("R2FExportCmd"));
            Assert.Single(Directory.GetFiles(env.Folder));
        }

        [Fact]
        public void ExportToFemDesignStartsItOnTheExportWhenDone()
        {
            string installDir = env.InstallFemDesign("9.0");

            Assert.Equal(IExternalCommand.Result.Succeeded, Run("R2FLaunch900Cmd"));

            Form result = TestEnvironment.OpenForm("Export Result");
            Assert.Equal("8 / 9 Elements exported!", TestEnvironment.Find<Label>(result).Text);
            Assert.Equal("1 Errors", TestEnvironment.ResultTree()[0]);
            TreeView tree = TestEnvironment.Find<TreeView>(result);
            // The first child of the first node is the entry for the errored wall; Show Element
            // then makes the document show element 5.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            TestEnvironment.Press(result, "Show Element");
            Assert.Equal("Generic - 200mm", document.ShownElements[0].Name);
            Assert.Equal(5, document.ShownElements[0].Id.Value);
            // Done is pressed before the wait, because the log is only expected in the install
            // folder after Done; the log must name the export file and count four slabs.
            TestEnvironment.Press(result, "Done");
            string log = TestEnvironment.WaitForFile(Path.Combine(installDir, "RevitImport.log"));
            Assert.Contains("RevitExport.r2f", log);
            Assert.Contains("Slabs: 4", log);
            Assert.False(result.Visible);
        }

        [Fact]
        public void TheC10ExportToFemDesignRunsTheSameWay()
        {
            string installDir = env.InstallFemDesign("9.0");

            // C10's ReportManager only locates the C10 assembly.
            Assert.Equal(IExternalCommand.Result.Succeeded, Run(typeof(C10::PribeDex.R2F.C10.ReportManager).Assembly, "PribeDex.R2F.C10.Command.R2FLaunch900Cmd"));

            TestEnvironment.Press(TestEnvironment.OpenForm("Export Result"), "Done");
            Assert.Contains("Sections: 2", TestEnvironment.WaitForFile(Path.Combine(installDir, "RevitImport.log")));
        }

        [Fact]
        public void MappingLoadsFromTheProjectAndSavesToFemDesign()
        {
            env.InstallFemDesign("8.0");
            env.InstallFemDesign("9.0");
            // The mapping for 9.0 is saved here, outside the test folder, so the finally deletes
            // it.
            string formats = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PribeDex/FEM-Design 9.0/Formats/Revit");
            TreeView tree = null;
            // The version form has an empty title. The mapping handler is registered inside it, so
            // it starts only once a version form appears, and pressing 9.0 picks that version.
            TestEnvironment.WhenShown("", delegate(Form versions)
            {
                TestEnvironment.WhenShown("Revit to FEM-Design: Material and Profile Mapping", delegate(Form mapping)
                {
                    TestEnvironment.Press(mapping, "Load from Project");
                    // The tree is taken after Load from Project, so the asserts below see the
                    // loaded materials and profiles.
                    tree = TestEnvironment.Find<TreeView>(mapping);
                    TestEnvironment.Press(mapping, "Save to FEM-Design");
                    TestEnvironment.Press(mapping, "Done");
                });
                TestEnvironment.Press(versions, "9.0");
            });
            try
            {
                Assert.Equal(IExternalCommand.Result.Succeeded, Run("FDMappingCmd"));

                Assert.Equal("Concrete C30/37", tree.Nodes["Materials"].Nodes["Concrete"].Nodes[0].Text);
                Assert.Equal("Steel S355", tree.Nodes["Materials"].Nodes["Steel"].Nodes[0].Text);
                Assert.Equal("W-Wide Flange W12X26", tree.Nodes["Profiles"].Nodes[0].Text);
                Assert.Contains("Concrete C30/37", File.ReadAllText(Path.Combine(formats, "Revit_FEM_Material.cnv")));
                Assert.Contains("W-Wide Flange W12X26", File.ReadAllText(Path.Combine(formats, "Revit_FEM_Profile.cnv")));
            }
            finally
            {
                Directory.Delete(formats, true);
            }
        }

        [Fact]
        public void ClosingTheVersionChoiceCancelsTheMapping()
        {
            env.InstallFemDesign("8.0");
            env.InstallFemDesign("9.0");
            // Closing the version form leaves the mapping dialog unshown, so its pending handler
            // is stopped after the run.
            Timer mapping = null;
            TestEnvironment.WhenShown("", delegate(Form versions)
            {
                mapping = TestEnvironment.WhenShown("Revit to FEM-Design: Material and Profile Mapping", delegate(Form dialog) { TestEnvironment.Press(dialog, "Done"); });
                versions.Close();
            });

            Assert.Equal(IExternalCommand.Result.Cancelled, Run("FDMappingCmd"));
            mapping.Stop();
        }

        [Fact]
        public void SettingsSavedWithOkDecideWhatIsExported()
        {
            TestEnvironment.WhenShown("Export Settings", delegate(Form dialog)
            {
                // Searches the nested controls for the Beam group, then unchecks only its direct
                // Export box; OK saves the settings.
                Control beam = dialog.Controls.Find("Beam", true)[0];
                ((CheckBox)beam.Controls.Find("Export", false)[0]).Checked = false;
                TestEnvironment.Press(dialog, "OK");
            });

            Assert.Equal(IExternalCommand.Result.Succeeded, Run("FDSettingsCmd"));

            // The launch after the settings run exports only the column section, so the saved
            // choice carries over from one command to the next.
            Assert.Equal(IExternalCommand.Result.Succeeded, Run("R2FLaunch900Cmd"));
            XmlNodeList sections = TestEnvironment.LoadXml(env.ExportedFile).SelectNodes("/R2F_File/Sections/Section");
            Assert.Equal(1, sections.Count);
            Assert.Equal("Column", sections[0]["CATEGORY"].InnerText);
        }

        [Fact]
        public void AboutShowsTheVersions()
        {
            string text = string.Empty;
            TestEnvironment.WhenShown("About", delegate(Form dialog)
            {
                foreach (Control control in dialog.Controls)
                {
                    // The text of each top-level control becomes a line, so the checks below match
                    // whole lines ending in a newline.
                    text += control.Text + "\n";
                }
                TestEnvironment.Press(dialog, "OK");
            });

            Assert.Equal(IExternalCommand.Result.Succeeded, Run("AboutCmd"));

            Assert.Contains("Revit version: Revit Structure 2009\n", text);
            Assert.Contains("Plug-in version: 1.2.003\n", text);
            Assert.Contains("File version: 1.2.1\n", text);
        }
    }
}
