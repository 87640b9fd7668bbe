using System;
using System.IO;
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

        public void Dispose()
        {
            UninstallFemDesign();
            Directory.Delete(Folder, true);
        }
    }
}
