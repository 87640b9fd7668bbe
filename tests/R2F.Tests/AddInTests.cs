/*
 * Runs the add-ins' exporter, contour geometry, material fetcher and start-up menu on small
 * documents built in code, and checks the exported XML, the report tree and the menus they
 * produce. xUnit builds a new instance of the class for each test, so each test gets a fresh
 * TestEnvironment in env and disposes it afterwards, and exports are read back from
 * env.ExportedFile. The extern alias C10 reaches the second add-in assembly, so the same area
 * checks run on its Contour next to the C09 one. Private helpers build closed curve loops with
 * known areas: squares, a bitten square and a free-form curve.
 */
extern alias C10;

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Autodesk.Revit;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Geometry;
using PribeDex.R2F.C09;
using PribeDex.R2F.Common;
using RevitHost;
using Xunit;

using Application = Autodesk.Revit.Application;

namespace PribeDex.R2F.Tests
{
    /// <summary>
    /// The add-ins' export, fetch and start-up on small documents built with the Revit stand-in.
    /// </summary>
    public class AddInTests : IDisposable
    {
        private readonly TestEnvironment env = new TestEnvironment();

        public void Dispose()
        {
            env.Dispose();
        }

        /// <summary>
        /// Reads the attribute in the invariant culture, so a dot decimal parses on any machine; a
        /// missing attribute gives null from the indexer and then a NullReferenceException rather
        /// than a failed assertion.
        /// </summary>
        private static double Number(XmlNode node, string attribute)
        {
            return double.Parse(node.Attributes[attribute].Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ExportWritesSlabsSectionsAndSupportsAndReportsTheNonBearingWall()
        {
            Document document = SampleDocument.Create();

            Assert.True(new Exporter(new Application(document)).Start(FD.Version.FD900));

            XmlDocument xml = TestEnvironment.LoadXml(env.ExportedFile);
            XmlNodeList slabs = xml.SelectNodes("/R2F_File/Slabs/Slab");
            // The slab indices below follow the export order the test expects: a wall first, then
            // the floor, the footing and a slab whose analytical model has four curves.
            Assert.Equal(4, slabs.Count);
            Assert.Equal("Walls", slabs[0]["CATEGORY"].InnerText);
            Assert.Equal(182.88, double.Parse(slabs[0]["MATERIAL"]["Thickness"].InnerText, System.Globalization.CultureInfo.InvariantCulture), 6);
            Assert.Equal("Floors", slabs[1]["CATEGORY"].InnerText);
            Assert.Equal("Concrete C30/37", slabs[1]["MATERIAL"]["MaterialName"].InnerText);
            XmlNode corner = slabs[1].SelectSingleNode("ANALYTICAL_MODEL/Curve[2]/Points/Point[2]");
            // Coordinates are written in millimetres at 304.8 per foot, so this corner at 6096 and
            // 3048 lies 20 and 10 feet out, and the footing point lies at 22 by 7 feet.
            Assert.Equal(6096, Number(corner, "X"), 6);
            Assert.Equal(3048, Number(corner, "Z"), 6);
            Assert.Equal("Structural Foundations", slabs[2]["CATEGORY"].InnerText);
            XmlNode footing = slabs[2].SelectSingleNode("ANALYTICAL_MODEL/Curve/Points/Point");
            Assert.Equal(22 * 304.8, Number(footing, "X"), 6);
            Assert.Equal(7 * 304.8, Number(footing, "Y"), 6);
            Assert.Equal(4, slabs[3].SelectNodes("ANALYTICAL_MODEL/Curve").Count);

            XmlNodeList sections = xml.SelectNodes("/R2F_File/Sections/Section");
            Assert.Equal("Beam", sections[0]["CATEGORY"].InnerText);
            Assert.Equal("W-Wide Flange W12X26", sections[0]["TYPE"].InnerText);
            Assert.Equal("Steel S355", sections[0]["MATERIAL"]["MaterialName"].InnerText);
            Assert.Equal("Column", sections[1]["CATEGORY"].InnerText);
            Assert.Equal("Concrete C30/37", sections[1]["MATERIAL"]["MaterialName"].InnerText);

            XmlNodeList supports = xml.SelectNodes("/R2F_File/Supports/Support");
            Assert.Equal("POINT", supports[0]["TYPE"].InnerText);
            Assert.True(1e20 < Number(supports[0].SelectSingleNode("STATE/Motion"), "X"));
            Assert.Equal(0.005, Number(supports[0].SelectSingleNode("STATE/Motion"), "Z"), 9);
            Assert.Equal(0, Number(supports[0].SelectSingleNode("STATE/Rotation"), "X"));
            Assert.Equal("LINE", supports[1]["TYPE"].InnerText);

            // Nine elements are counted and eight are written; the one left out is element 5, a
            // wall reported as an error with the problem "None Bearing Wall", and no warnings are
            // listed.
            Assert.Equal("8 / 9 Elements exported!", TestEnvironment.Find<System.Windows.Forms.Label>(TestEnvironment.OpenForm("Export Result")).Text);
            List<string> tree = TestEnvironment.ResultTree();
            Assert.Equal(new string[] { "1 Errors", "5: Walls", "0 Warnings" }, tree.ToArray());
            Assert.Equal("None Bearing Wall", ReportManager.GetLastErrorReport().Problem);
        }

        [Theory]
        [InlineData(true, "1 Errors", "0 Sections")]
        [InlineData(false, "1 Warnings", "1 Sections")]
        public void AColumnWithoutMaterialFollowsTheColumnSettings(bool abort, string report, string sections)
        {
            ExportSettings settings = new ExportSettings();
            // Setting Options[1] to true makes a column without material an error that leaves its
            // section out; false gives a warning and keeps the section, as the two InlineData rows
            // expect.
            settings.Settings.Column.Options[1] = abort;
            // The Exporter is handed no settings object, so the settings are saved before it
            // starts.
            settings.Save();
            Document document = new Document("Columns.rvt");
            SampleDocument.AddColumn(document, null);

            new Exporter(new Application(document)).Start(FD.Version.FD900);

            // Only the presence of the count line is checked; the tree also lists the element and
            // the other count.
            Assert.Contains(report, TestEnvironment.ResultTree());
            XmlDocument xml = TestEnvironment.LoadXml(env.ExportedFile);
            // The count is joined to " Sections" to compare with the InlineData string: 0 when the
            // column aborts, 1 when it only warns.
            Assert.Equal(sections, xml.SelectNodes("/R2F_File/Sections/Section").Count + " Sections");
        }

        [Fact]
        public void ABeamTurnedAQuarterIsOrientedAlongY()
        {
            Document document = new Document("Beam.rvt");
            SampleDocument.AddBeam(document, SampleDocument.AddMaterial(document, "Steel", 2, 5), Math.PI / 2);

            new Exporter(new Application(document)).Start(FD.Version.FD900);

            XmlNode orientation = TestEnvironment.LoadXml(env.ExportedFile).SelectSingleNode("/R2F_File/Sections/Section/ORIENTATION");
            // Compared to nine digits, since cos(pi/2) in doubles is about 6e-17, not 0.
            Assert.Equal(0, Number(orientation, "X"), 9);
            Assert.Equal(1, Number(orientation, "Y"), 9);
            Assert.Equal(0, Number(orientation, "Z"), 9);
        }

        [Fact]
        public void AContinuousFootingTakesItsHorizontalFacePastCurvedOnes()
        {
            Document document = SampleDocument.Create();
            ElementIterator elements = document.Elements;
            while (elements.MoveNext())
            {
                // Only continuous footings are changed. Each one gets a new solid whose first face
                // is a CurvedFace, followed by all the faces of its sampled geometry, so its
                // horizontal face is no longer first.
                ContFooting footing = elements.Current as ContFooting;
                if (null == footing)
                    continue;
                Solid solid = new Solid();
                solid.Faces.Append(new CurvedFace());
                foreach (GeometryObject sampled in footing.get_Geometry(new Options()).Objects)
                {
                    // Each sampled geometry object is cast to Solid; any other kind would throw
                    // here.
                    foreach (Face face in ((Solid)sampled).Faces)
                        solid.Faces.Append(face);
                }
                Autodesk.Revit.Geometry.Element geometry = new Autodesk.Revit.Geometry.Element();
                geometry.Objects.Append(solid);
                footing.SetGeometry(geometry);
            }

            new Exporter(new Application(document)).Start(FD.Version.FD900);

            // The footing is still exported and the report is unchanged, so the curved face placed
            // ahead of the others is passed over.
            Assert.Equal(4, TestEnvironment.LoadXml(env.ExportedFile).SelectNodes("/R2F_File/Slabs/Slab").Count);
            Assert.Equal(new string[] { "1 Errors", "5: Walls", "0 Warnings" }, TestEnvironment.ResultTree().ToArray());
        }

        /// <summary>
        /// Adds nothing to Face, so any check for a particular face type does not match it.
        /// </summary>
        private class CurvedFace : Face
        {
        }

        [Fact]
        public void OnlyTheSelectionIsExportedWhenThereIsOne()
        {
            Document document = SampleDocument.Create();
            ElementIterator elements = document.Elements;
            while (elements.MoveNext())
            {
                // Only floors go into the selection, and a non-empty selection limits the export
                // to those elements.
                if (elements.Current is Floor)
                    document.Selection.Elements.Insert(elements.Current as Floor);
            }

            new Exporter(new Application(document)).Start(FD.Version.FD900);

            XmlDocument xml = TestEnvironment.LoadXml(env.ExportedFile);
            Assert.Equal("Floors", xml.SelectSingleNode("/R2F_File/Slabs/Slab/CATEGORY").InnerText);
            Assert.Equal(1, xml.SelectNodes("/R2F_File/*/*").Count);
        }

        [Fact]
        public void SortCurvesPutsTheOuterContourFirst()
        {
            // A unit square at (4, 4) comes before a 10 by 10 square at the origin, so the sort
            // must move the outer one ahead.
            List<Curve> curves = new List<Curve>();
            curves.AddRange(Square(4, 1));
            curves.AddRange(Square(0, 10));

            Assert.True(Contour.SortCurves(ref curves, true));

            Assert.Equal(8, curves.Count);
            // After sorting, the big square's four lines come first, so curves[1] starts at (10,
            // 0); the small square follows, and curves[5] starts at (5, 4).
            Assert.Equal(10, curves[1].get_EndPoint(0).X);
            Assert.Equal(5, curves[5].get_EndPoint(0).X);
        }

        [Fact]
        public void ContourAreasCountArcsEllipsesAndCurveEndsWithTheirWinding()
        {
            // The same five areas are checked on the C09 Contour and, through the alias, on the
            // C10 one; horizontal picks the plan area, otherwise the vertical area is taken.
            AssertContourAreas(delegate(List<Curve> curves, bool horizontal)
            {
                Contour contour = new Contour(ref curves);
                return horizontal ? contour.CalculateHorizontalArea() : contour.CalculateVerticalArea();
            });
            AssertContourAreas(delegate(List<Curve> curves, bool horizontal)
            {
                C10::PribeDex.R2F.C10.Contour contour = new C10::PribeDex.R2F.C10.Contour(ref curves);
                return horizontal ? contour.CalculateHorizontalArea() : contour.CalculateVerticalArea();
            });
        }

        private static void AssertContourAreas(Func<List<Curve>, bool, double> area)
        {
            // These are the plan axes; areas are compared to nine decimal places.
            XYZ x = new XYZ(1, 0, 0);
            XYZ y = new XYZ(0, 1, 0);
            // A quarter disc of radius 2 whose arc turns counterclockwise.
            Assert.Equal(Math.PI, area(new List<Curve> { new Line(new XYZ(1, 1, 0), new XYZ(3, 1, 0)),
                new Arc(new XYZ(1, 1, 0), 2, 0, Math.PI / 2, x, y), new Line(new XYZ(1, 3, 0), new XYZ(1, 1, 0)) }, true), 9);
            // A 2 by 2 square less a quarter disc that a clockwise arc bites off, in plan and in a
            // vertical plane at 45 degrees.
            Assert.Equal(4 - Math.PI / 4, area(Bite(x, y), true), 9);
            Assert.Equal(4 - Math.PI / 4, area(Bite(new XYZ(Math.Sqrt(0.5), Math.Sqrt(0.5), 0), new XYZ(0, 0, 1)), false), 9);
            // Half of an ellipse with radii 2 and 1.
            Assert.Equal(Math.PI, area(new List<Curve> { new Line(new XYZ(-2, 0, 0), new XYZ(2, 0, 0)),
                new Ellipse(new XYZ(0, 0, 0), 2, 1, x, y, 0, Math.PI) }, true), 9);
            // A 2 by 2 square, two of its sides one free-form curve of three points.
            Assert.Equal(4, area(new List<Curve> { new Line(new XYZ(0, 0, 0), new XYZ(2, 0, 0)),
                new FreeformCurve(new XYZ(2, 0, 0), new XYZ(2, 2, 0), new XYZ(0, 2, 0)), new Line(new XYZ(0, 2, 0), new XYZ(0, 0, 0)) }, true), 9);
        }

        /// <summary>
        /// The square of corners (0, 0) and (2, 2) less the quarter disc of radius 1 about (2, 2),
        /// in the plane of the unit vectors u and v.
        /// </summary>
        private static List<Curve> Bite(XYZ u, XYZ v)
        {
            // Maps plane coordinates (a, b) to a*u + b*v, so the same loop can be laid in any
            // plane.
            Func<double, double, XYZ> at = delegate(double a, double b) { return u * a + v * b; };
            // The arc about at(2, 2) takes u and -v as its axes. At pi/2 it is at(2, 2) - v =
            // at(2, 1), and at pi it is at(2, 2) - u = at(1, 2), so it joins the lines on either
            // side and turns clockwise in the u, v plane.
            return new List<Curve> { new Line(at(0, 0), at(2, 0)), new Line(at(2, 0), at(2, 1)),
                new Arc(at(2, 2), 1, Math.PI / 2, Math.PI, u, v * -1), new Line(at(1, 2), at(0, 2)), new Line(at(0, 2), at(0, 0)) };
        }

        /// <summary>
        /// A curve that is no line, arc or ellipse, such as a spline, given by its tessellation.
        /// </summary>
        private class FreeformCurve : Curve
        {
            /// <summary>
            /// The points serve both as end points and as the tessellation, so the curve runs as
            /// straight segments between them and its area is exact.
            /// </summary>
            private readonly XYZArray points = new XYZArray();

            public FreeformCurve(params XYZ[] through)
            {
                foreach (XYZ point in through)
                    points.Append(point);
            }

            public override XYZ get_EndPoint(int index)
            {
                // Index 0 gives the first point, and any other index gives the last.
                return points[0 == index ? 0 : points.Size - 1];
            }

            public override XYZArray Tessellate()
            {
                return points;
            }
        }

        /// <summary>
        /// The corners go counterclockwise from (corner, corner): Square(4, 1) gives a, b, c, d at
        /// (4, 4), (5, 4), (5, 5), (4, 5).
        /// </summary>
        private static Curve[] Square(double corner, double size)
        {
            XYZ a = new XYZ(corner, corner, 0);
            XYZ b = new XYZ(corner + size, corner, 0);
            XYZ c = new XYZ(corner + size, corner + size, 0);
            XYZ d = new XYZ(corner, corner + size, 0);
            return new Curve[] { new Line(a, b), new Line(b, c), new Line(c, d), new Line(d, a) };
        }

        [Fact]
        public void FetcherGivesMaterialsWithTheirCategoryAndProfilesByFamilyAndType()
        {
            List<List<string>> items = new List<List<string>>();

            // Fills the list the caller passes: items[0] gets the materials and items[1] the
            // profiles.
            new Fetcher(new Application(SampleDocument.Create())).GetMaterialAndProfiles(items);

            // Walls, floor, column and footing share the concrete, which is listed once.
            Assert.Equal(new string[] { "1Concrete C30/37", "2Steel S355" }, items[0].ToArray());
            Assert.Equal(new string[] { "W-Wide Flange W12X26", "Concrete-Rectangular-Column 300 x 300mm" }, items[1].ToArray());
        }

        [Fact]
        public void StartupOffersALaunchOnlyForTheInstalledFemDesign()
        {
            // Only 9.0 is installed, so the export submenu holds the file export and a single
            // launch item.
            env.InstallFemDesign("9.0");
            string current = Directory.GetCurrentDirectory();
            // OnStartup runs with the test folder as the current directory; the finally restores
            // the old one even if the assertion fails, so later tests are not affected.
            Directory.SetCurrentDirectory(env.Folder);
            ControlledApplication application = new ControlledApplication();
            try
            {
                Assert.Equal(IExternalApplication.Result.Succeeded, ((IExternalApplication)new FDMenu()).OnStartup(application));
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }

            // TopMenus[0] is the PribeDex menu, and the first item of its first item is the export
            // submenu.
            MenuItem export = application.TopMenus[0].Items[0].Items[0];
            Assert.Equal("PribeDex", application.TopMenus[0].Name);
            Assert.Equal("Export to File", export.Items[0].Name);
            Assert.Equal("Export to FEM-Design 9.0", export.Items[1].Name);
            Assert.Equal(2, export.Items.Count);
            // The launch entry names the C09 command class that the menu runs.
            Assert.Equal("PribeDex.R2F.C09.Command.R2FLaunch900Cmd", export.Items[1].ClassName);
            // The second toolbar button takes picture 1 of the icon strip.
            Assert.Equal(1u, application.Toolbars[0].Items[1].ImageIndex);
            // The icon strip is saved where the toolbar reads it.
            Assert.True(File.Exists(application.Toolbars[0].Image));
            // Deleted so the saved strip is not left behind by the test.
            File.Delete(application.Toolbars[0].Image);
        }
    }
}
