using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using Xunit;

// The tests share the registry, the settings file and WinForms, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PribeDex.R2F.Tests
{
    /// <summary>
    /// Gives each test its own settings folder (XDG_CONFIG_HOME) and TEMP, and registers
    /// FEM-Design versions in Mono's registry on request; all is undone on Dispose.
    /// </summary>
    public class TestEnvironment : IDisposable
    {
        public readonly string Folder;

        public TestEnvironment()
        {
            Folder = Path.Combine(Path.GetTempPath(), "r2f-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            Environment.SetEnvironmentVariable("TEMP", Folder);
            UninstallFemDesign();
        }

        /// <summary>
        /// Registers the FEM-Design stand-in as the given version ("8.0" or "9.0") and returns its
        /// install folder.
        /// </summary>
        public string InstallFemDesign(string version)
        {
            string dir = Path.Combine(Folder, "FEM-Design " + version);
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fd3dstruct.exe"), Path.Combine(dir, "fd3dstruct.exe"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\PribeDex\FEM-Design_" + version))
            {
                key.SetValue("inst_dir", dir);
            }
            return dir;
        }

        /// <summary>
        /// Waits up to 20 seconds for a file that another process writes, and returns its text.
        /// </summary>
        public static string WaitForFile(string path)
        {
            for (int i = 0; i < 200 && !File.Exists(path); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            System.Threading.Thread.Sleep(200);
            return File.ReadAllText(path);
        }

        private static void UninstallFemDesign()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\PribeDex", false);
        }

        /// <summary>
        /// The first control of that type in the control's tree.
        /// </summary>
        public static T Find<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                T found = control as T ?? Find<T>(control);
                if (null != found)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The visible window of that title.
        /// </summary>
        public static Form OpenForm(string title)
        {
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                if (form.Visible && form.Text == title)
                    return form;
            }
            return null;
        }

        /// <summary>
        /// Answers the window of that title from a timer, as a user would, once it shows; a modal
        /// window's own message loop runs the timer. Stopping the timer it returns stops waiting.
        /// </summary>
        public static Timer WhenShown(string title, Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate(object sender, EventArgs e)
            {
                Form form = OpenForm(title);
                if (null != form)
                {
                    timer.Stop();
                    answer(form);
                }
            };
            timer.Start();
            return timer;
        }

        public static void Press(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is IButtonControl && control.Text == text)
                {
                    ((IButtonControl)control).PerformClick();
                    return;
                }
                Press(control, text);
            }
        }

        /// <summary>
        /// The texts of the nodes of the export's result tree: "N Errors" with its elements, then
        /// "N Warnings" with its.
        /// </summary>
        public static List<string> ResultTree()
        {
            List<string> texts = new List<string>();
            foreach (TreeNode node in Find<TreeView>(OpenForm("Export Result")).Nodes)
            {
                texts.Add(node.Text);
                foreach (TreeNode child in node.Nodes)
                {
                    texts.Add(child.Text);
                }
            }
            return texts;
        }

        public string ExportedFile
        {
            get { return Path.Combine(Folder, "RevitExport.r2f"); }
        }

        public static XmlDocument LoadXml(string path)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(path);
            return xml;
        }

        public void Dispose()
        {
            List<Form> open = new List<Form>();
            foreach (Form form in System.Windows.Forms.Application.OpenForms)
            {
                open.Add(form);
            }
            foreach (Form form in open)
            {
                form.Hide();
            }
            UninstallFemDesign();
            Directory.Delete(Folder, true);
        }
    }
}
