/*
 * Tests for the R2F libraries and the RegisterR2F tool, run against real files, the registry and
 * child processes. Each test gets a fresh TestEnvironment, which sends settings and TEMP to a
 * private folder and clears the FEM-Design registry keys. Most tests write data through one
 * object, read it back through a new one, and check what survives. The mapping tests edit the
 * saved text file directly to reach input that the API cannot produce. RegisterR2F and the launch
 * test start separate processes and check only what those processes leave on disk or print.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml;
using PribeDex.R2F.Common;
using PribeDex.R2F.Common.LinearMath;
using PribeDex.R2F.Common.Mapping;
using PribeDex.R2F.Writer;
using Xunit;

namespace PribeDex.R2F.Tests
{
    /// <summary>
    /// xUnit builds a new instance for every test and then calls Dispose, so no folder or registry
    /// entry carries over between tests.
    /// </summary>
    public class CommonTests : IDisposable
    {
        private readonly TestEnvironment env = new TestEnvironment();

        public void Dispose()
        {
            env.Dispose();
        }

        [Fact]
        public void RegisterR2FWritesTheManifestIntoTheProductsAddInFolder()
        {
            // The first argument passed to RegisterR2F selects this version-named subfolder, so
            // the test must create it before the tool runs.
            string addins = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk/Revit/Addins/2999");
            Directory.CreateDirectory(addins);
            try
            {
                string output;
                // With a version, a class name and an assembly path, the tool writes the manifest
                // and prints its path, which is checked next.
                Assert.Equal(0, RunRegisterR2F("2999 PribeDex.R2F.C09.FDMenu /opt/r2f/PribeDex.R2F.C09.dll", out output));

                string manifest = Path.Combine(addins, "PribeDex.R2F.addin");
                Assert.Equal(manifest, output.Trim());
                XmlDocument xml = new XmlDocument();
                xml.Load(manifest);
                Assert.Equal("PribeDex.R2F.C09.FDMenu", xml.SelectSingleNode("/RevitAddIns/AddIn[@Type='Application']/FullClassName").InnerText);
                Assert.Equal("/opt/r2f/PribeDex.R2F.C09.dll", xml.SelectSingleNode("/RevitAddIns/AddIn/Assembly").InnerText);

                // The version alone uninstalls: the manifest is removed and none is written.
                Assert.Equal(0, RunRegisterR2F("2999", out output));
                Assert.False(File.Exists(manifest));
            }
            finally
            {
                // The finally block removes the folder even when an assertion fails, so a later
                // run starts without an old manifest.
                Directory.Delete(addins, true);
            }
        }

        private static int RunRegisterR2F(string arguments, out string output)
        {
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterR2F.exe"), arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process process = Process.Start(start);
            // Standard output is read to the end before WaitForExit, because a child that fills
            // the redirected pipe would otherwise block while the test waits for it.
            output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode;
        }

        [Fact]
        public void MaterialMappingSurvivesSaveAndLoadAndMergesRepeatedNames()
        {
            MaterialCollection materials = new MaterialCollection();
            MappedMaterial concrete = new MappedMaterial();
            concrete.RevitName = "Concrete C30";
            concrete.FDList.Add("C30/37");
            concrete.FDList.Add("C25/30");
            materials.Add(concrete, MaterialCollection.CONCRETE, false);
            string file = Path.Combine(env.Folder, MaterialCollection.FILE_NAME);
            Assert.True(materials.Save(file));
            // The same name again under CONCRETE merges into the first entry.
            string text = File.ReadAllText(file).Replace("Concrete C30\t", "Concrete C30\tC35/45|C30/37\r\nConcrete C30\t");
            // The text is written back as Unicode, the encoding Save is expected to use; the first
            // line now lists C35/45|C30/37 and the second line keeps the saved C30/37|C25/30.
            File.WriteAllText(file, text, System.Text.Encoding.Unicode);

            MaterialCollection loaded = new MaterialCollection();
            Assert.True(loaded.Load(file));

            MappedMaterial read = loaded.Find("Concrete C30", "concrete");
            // The merged list keeps the order in which entries first appear and drops the repeated
            // C30/37: C35/45, C30/37, then C25/30. The lookup uses the lower-case category name.
            Assert.Equal(new string[] { "C35/45", "C30/37", "C25/30" }, read.FDList.ToArray());
            Assert.Empty(loaded[MaterialCollection.STEEL]);
        }

        [Fact]
        public void ProfileMappingSurvivesSaveAndLoadWithEmptyFieldsAndDropsLinesWithoutTwoTabs()
        {
            string file = Path.Combine(env.Folder, ProfileCollection.FILE_NAME);
            ProfileCollection saved = new ProfileCollection();
            saved.Add(new MappedProfile { RevitName = "Type only", FDType = "IPE", FDSize = "" }, false);
            saved.Add(new MappedProfile { RevitName = "Size only", FDType = "", FDSize = "200" }, false);
            Assert.True(saved.Save(file));
            // Of the three appended lines, only the first has both tabs. "No size" has one tab and
            // "Plain line" has none, so Load is expected to skip both.
            File.AppendAllText(file, "W-Wide Flange W12X26\tW\t12X26\r\nNo size\tIPE\r\nPlain line\r\n", System.Text.Encoding.Unicode);

            ProfileCollection profiles = new ProfileCollection();
            Assert.True(profiles.Load(file));

            MappedProfile profile = profiles.Find("W-Wide Flange W12X26");
            Assert.Equal("W", profile.FDType);
            Assert.Equal("12X26", profile.FDSize);
            Assert.Equal("IPE", profiles.Find("Type only").FDType);
            Assert.Equal("", profiles.Find("Type only").FDSize);
            Assert.Equal("", profiles.Find("Size only").FDType);
            Assert.Equal("200", profiles.Find("Size only").FDSize);
            Assert.Null(profiles.Find("No size"));
            Assert.Null(profiles.Find("Plain line"));
        }

        [Fact]
        public void ExportSettingsAreSavedAndLoadedBack()
        {
            ExportSettings settings = new ExportSettings();
            // Beam option 0 starts as true, so the false saved below can be told apart from the
            // default.
            Assert.True(settings.Settings.Beam[0]);
            settings.Settings.Beam.Options[0] = false;
            settings.Settings.Column.Options[1] = true;
            Assert.True(settings.Save());

            // The new instance reads the settings file that Save wrote under XDG_CONFIG_HOME,
            // which TestEnvironment points at its own folder.
            ExportSettings loaded = new ExportSettings();
            Assert.False(loaded.Settings.Beam[0]);
            Assert.True(loaded.Settings.Column[1]);
            Assert.True(loaded.Settings.Wall[0]);
            // Wall has a single option, so index 1 is out of range.
            Assert.Throws<IndexOutOfRangeException>(() => loaded.Settings.Wall[1]);
        }

        [Fact]
        public void InstallDirectoryComesFromTheRegistryOnlyWhenTheFolderExists()
        {
            string installDir;
            // The environment deleted every FEM-Design key, so the lookup fails before any version
            // is registered.
            Assert.False(FD.GetInstallDirectory(FD.Version.FD900, out installDir));

            string dir = env.InstallFemDesign("9.0");
            Assert.True(FD.GetInstallDirectory(FD.Version.FD900, out installDir));
            Assert.Equal(dir, installDir);
            Assert.False(FD.IsVersionInstalled(FD.Version.FD800));

            // The registry key remains but its folder is gone, and that alone makes the version
            // count as not installed.
            Directory.Delete(dir, true);
            Assert.False(FD.IsVersionInstalled(FD.Version.FD900));
        }

        [Fact]
        public void LaunchWritesTheImportScriptAndStartsFemDesignOnIt()
        {
            string dir = env.InstallFemDesign("9.0");
            // The ampersand in the name must be escaped in the XML script for the filename
            // InnerText to equal the path.
            string model = Path.Combine(env.Folder, "R&D.r2f");
            new R2F_File().Save(model);

            FD.Launch(dir, model);

            XmlDocument script = new XmlDocument();
            script.Load(Path.Combine(dir, "RevitImport.fdscript"));
            Assert.Equal(model, script.SelectSingleNode("/fdscript/cmdopen/filename").InnerText);
            Assert.Equal(dir + @"\RevitImport.str", script.SelectSingleNode("/fdscript/cmdsave/filename").InnerText);
            // The launched program writes its log on its own schedule, so the helper polls for the
            // file for up to 20 seconds.
            string log = TestEnvironment.WaitForFile(Path.Combine(dir, "RevitImport.log"));
            Assert.Contains("Opened " + model, log);
        }

        [Fact]
        public void R2FFileIsWrittenAsUnicodeXml()
        {
            R2F_File file = new R2F_File();
            Slab slab = new Slab();
            slab.ID = "42";
            slab.ANALYTICAL_MODEL.Add(new Curve(new Point(1, 2, 3), new Point(new double[] { 4, 5 })));
            file.Slabs.Add(slab);
            string path = Path.Combine(env.Folder, "model.r2f");
            file.Save(path);

            byte[] bytes = File.ReadAllBytes(path);
            // FF FE is the UTF-16 little-endian byte order mark.
            Assert.Equal(new byte[] { 0xFF, 0xFE }, new byte[] { bytes[0], bytes[1] });
            XmlDocument xml = new XmlDocument();
            xml.Load(path);
            XmlNode written = xml.SelectSingleNode("/R2F_File/Slabs/Slab");
            Assert.Equal("1.2.1", xml.SelectSingleNode("/R2F_File/Version").InnerText);
            Assert.Equal("42", written["ID"].InnerText);
            XmlNodeList points = written.SelectNodes("ANALYTICAL_MODEL/Curve/Points/Point");
            Assert.Equal("3", points[0].Attributes["Z"].Value);
            Assert.Equal("0", points[1].Attributes["X"].Value);
        }

        [Fact]
        public void RotatePoint2DTurnsCounterclockwise()
        {
            double x = 1, y = 0;
            // Rotating (1, 0) by a quarter turn gives (0, 1), which is counterclockwise; values
            // are compared to 9 decimal places.
            Helper.RotatePoint2D(ref x, ref y, Math.PI / 2);
            Assert.Equal(0, x, 9);
            Assert.Equal(1, y, 9);
        }

        [Fact]
        public void AngleBetweenVectorsRunsFromZeroToPi()
        {
            // Opposite vectors give π and (3, 3) gives π/4. A very short vector along X still
            // gives 0, so length does not affect the angle.
            Assert.Equal(Math.PI, Vector3.Angle(new Vector3(-2, 0, 0), Vector3.UnitX), 9);
            Assert.Equal(Math.PI / 4, Vector3.Angle(new Vector3(3, 3, 0) - new Vector3(0, 0, 0), Vector3.UnitX), 9);
            Assert.Equal(0, Vector3.Angle(new Vector3(1e-3, 0, 0), Vector3.UnitX), 9);
        }
    }
}
