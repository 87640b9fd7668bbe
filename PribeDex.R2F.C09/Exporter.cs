/*
 * Converts the structural elements of the active Revit document into records for an R2F_File
 * writer and saves them to an .r2f file. A Start overload picks the target path, either a
 * temporary file or one chosen in a save dialog. GetElementsForExport then gathers candidates by
 * the export settings and the current selection, and ExportElements routes each element by type
 * and category to a Process method. Each Process method builds a Slab, Support or Section from the
 * element's id, type, material, analytical geometry and releases, and adds it to the writer only
 * when every step succeeded; otherwise it files a report through ReportManager and returns false.
 * The writer is saved once after the loop, and a counter field feeds the result message, so the
 * constructor must run while a document is active and ExportElements must run before that counter
 * is read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Parameters;
using Autodesk.Revit.Structural;
using Autodesk.Revit.Geometry;

using PribeDex.R2F.Writer;
using PribeDex.R2F.Common;

using Element = Autodesk.Revit.Element;
using Curve = Autodesk.Revit.Geometry.Curve;
using Material = Autodesk.Revit.Elements.Material;
using Point = PribeDex.R2F.Writer.Point;

namespace PribeDex.R2F.C09
{
    /// <summary>
    /// Holds the application, three category objects and the settings for the whole export. One
    /// instance can run Start more than once, because each Start clears old reports and
    /// ExportElements resets the counter.
    /// </summary>
    public class Exporter
    {
        #region public methods
        // Constructor for Exporter
        public Exporter(Autodesk.Revit.Application revitApplication) 
        {
            // Later document access goes through revitApp.ActiveDocument at each call, while the
            // categories below are taken once from the document that is active now.
            revitApp = revitApplication;

            // These category objects are used only for their Id. GetElementsForExport and
            // ExportElements compare it with each family instance's category id to tell columns,
            // framing and foundations apart.
            StructuralColumn = revitApplication.ActiveDocument.Settings.Categories
                [BuiltInCategory.OST_StructuralColumns];
            StructuralFraming = revitApplication.ActiveDocument.Settings.Categories
                [BuiltInCategory.OST_StructuralFraming];
            StructuralFoundation = revitApplication.ActiveDocument.Settings.Categories
                [BuiltInCategory.OST_StructuralFoundation];

            // The settings supply the switches read later. Options[0] decides whether a kind of
            // element is gathered at all, and for columns and beams entries 1 and 2 decide what
            // happens when no material is found.
            settings = new ExportSettings();
        }

        // Starts the main exportprocess, with specified version.
        public bool Start(Common.FD.Version versionToLaunch)
        {
            #region Clear the old reports
            
            // Reports from an earlier run are cleared first, so the result dialog shows only what
            // this run records.
            ReportManager.ClearReports();

            #endregion

            #region Create temporary file and get elements for export
            
            // This path writes to a fixed name in the TEMP folder, so each run overwrites the
            // previous temporary export instead of asking for a path.
            string fileName = Environment.GetEnvironmentVariable("TEMP") + "\\RevitExport.r2f";

            // The list's Count is the denominator of the message below. It includes every gathered
            // element, also family instances whose category matches none of the three handled
            // ones; those are neither exported nor reported.
            List<Element> elementsForExport = GetElementsForExport(revitApp);

            // ExportElements fills elementsProcessed, which the message below reads, so it has to
            // finish before the message is built.
            if (!ExportElements(elementsForExport, fileName)) return false;

            #endregion

            #region Process the reports
            
            // The message reads as processed / candidates. For example, "7 / 10 Elements
            // exported!" means three elements were skipped and have error reports.
            string message = elementsProcessed.ToString() + " / " +
                elementsForExport.Count.ToString() + " Elements exported!";

            // With at least one element written, the dialog also receives the file path and the
            // version. With none, only the message is shown, since no element record was added to
            // the writer.
            if (0 < elementsProcessed)
            {
                ReportManager.ShowResultDialog(revitApp, message, fileName, versionToLaunch);
            }
            else
            {
                ReportManager.ShowResultDialog(revitApp, message);
            }

            #endregion

            // Returns true after the dialog no matter how many elements failed; per-element
            // failures reach the user only through the reports.
            return true;
        }

        // Starts the main exportprocess, without opening FEM-Design.
        public bool Start()
        {
            #region Clear the old reports
            
            ReportManager.ClearReports();

            #endregion

            #region Create temporary file and get elements for export
            
            string fileName;
            // A cancelled dialog ends the export before any element is gathered or any file is
            // written, and Start returns false.
            if (!DisplaySaveDialog(out fileName)) return false;

            List<Element> elementsForExport = GetElementsForExport(revitApp);

            if (!ExportElements(elementsForExport, fileName)) return false;

            #endregion

            #region Process the reports
            
            // display elements processed, and errors
            string message = elementsProcessed.ToString() + " / " +
                elementsForExport.Count.ToString() + " Elements exported!";

            // Unlike the other overload, the dialog here never receives the file path, even when
            // elements were written.
            ReportManager.ShowResultDialog(revitApp, message);

            #endregion

            return true;
        }
        #endregion

        #region private methods

        /// <summary>
        /// Routes each element to its Process method, counts the calls that return true, and saves
        /// the writer once at the end, so a failing element drops only itself. An exception from
        /// writer.Save is not caught here and leaves Start. The method returns true whenever it
        /// reaches its end.
        /// </summary>
        private bool ExportElements(List<Element> exportElements, string fileName)
        {
            #region Start Log
            Log.NewEntry("Export of " + fileName + " begun");
            #endregion

            R2F_File writer = new R2F_File();
            // The counter lives on the instance, so it is reset per call; without this a second
            // Start on the same Exporter would add to the previous total.
            elementsProcessed = 0;

            // Elements of a type not tested below, and family instances outside the three
            // categories, pass through without a report and without raising the count.
            foreach (Element el in exportElements)
            {
                #region Wall element
                if (el is Wall)
                {
                    if (ProcessWall(el as Wall, writer))
                        elementsProcessed++;
                }
                #endregion
                #region Floor element
                if (el is Floor)
                {
                    if (ProcessFloor(el as Floor, writer))
                        elementsProcessed++;
                }
                #endregion
                #region BoundaryCondition element
                if (el is BoundaryConditions)
                {
                    if (ProcessBoundaryCondition(el as BoundaryConditions, writer))
                        elementsProcessed++;
                }
                #endregion
                #region FamilyInstance element
                // Family instances are told apart by category id rather than by class, using the
                // category objects taken in the constructor.
                if (el is FamilyInstance)
                {
                    FamilyInstance fi = el as FamilyInstance;
                    ElementId categoryId = fi.Category.Id;

                    #region Column element
                    if (StructuralColumn.Id.Equals(categoryId))
                    {
                        if (ProcessColumn(fi, writer))
                            elementsProcessed++;
                    }
                    #endregion
                    #region Beam element
                    if (StructuralFraming.Id.Equals(categoryId))
                    {
                        if (ProcessBeam(fi, writer))
                            elementsProcessed++;
                    }
                    else
                    #endregion
                    #region IsolatedFooting element
                    if (StructuralFoundation.Id.Equals(categoryId))
                    {
                        // fi has the static type FamilyInstance, so this calls the overload that
                        // takes the footing outline from type parameters or from the family's
                        // symbol geometry.
                        if (ProcessStructuralFoundation(fi, writer))
                            elementsProcessed++;
                    }
                    #endregion
                }
                #endregion
                #region ContinousFooting element
                if (el is ContFooting)
                {
                    // The static type ContFooting selects the overload that reads the footing
                    // type's material and traces a face of the element's solid.
                    if (ProcessStructuralFoundation(el as ContFooting, writer))
                        elementsProcessed++;
                }
                #endregion
            }

            // Records reach the file only through this single call, after every element has been
            // processed.
            writer.Save(fileName);

            #region End Log
            Log.NewEntry("Export completed");
            #endregion

            return true;
        }

        // Open a save dialog to set a filename
        private bool DisplaySaveDialog(out string fileName)
        {
            // R2F_Filter limits the dialog to .r2f files.
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Filter = R2F_Filter;
            string title = revitApp.ActiveDocument.Title;
            // The suggested name is the document title without a trailing .rvt, matched
            // case-insensitively. For example, "Tower.RVT" becomes "Tower" and "Tower" stays
            // unchanged.
            if (title.EndsWith(".rvt", StringComparison.OrdinalIgnoreCase))
                title = title.Substring(0, title.Length - 4);
            saveDialog.FileName = title;
            
            // Only DialogResult.OK counts as a choice. Cancel or closing the dialog gives false
            // and an empty name, and the dialog is disposed on both paths.
            if (DialogResult.OK == saveDialog.ShowDialog())
            {
                fileName = saveDialog.FileName;
                saveDialog.Dispose();
                return true;
            }
            saveDialog.Dispose();
            fileName = string.Empty;
            return false;
        }

        #region Process Methods
        // Processes the given wall.
        private bool ProcessWall(Wall wall, R2F_File writer)
        {
            // Everything sits inside one try. Any exception from Revit calls or helper methods
            // becomes an error report carrying the exception message, and the wall is skipped with
            // nothing added to the writer.
            try
            {
                Slab slab = new Slab();

                // The element id's numeric value, as text, becomes the record ID; CATEGORY and
                // TYPE are the display names of the category and the wall type.
                slab.ID = wall.Id.Value.ToString();
                slab.CATEGORY = wall.Category.Name;
                slab.TYPE = wall.WallType.Name;

                // Material
                CompoundStructureLayerArray csla = null;
                // The inner catch turns any failure while reading the type's layers into its own
                // report text, instead of the generic exception message.
                try { csla = wall.WallType.CompoundStructure.Layers; }
                catch
                {
                    ReportManager.CreateErrorReport(wall, "No material collection");
                    return false;
                }
                // GetMaterial throws when no layer qualifies, and the outer catch reports that
                // message. Because the material is read before the bearing check, a non-bearing
                // wall with no qualifying layer is reported as a material problem rather than as
                // non-bearing.
                slab.MATERIAL = GetMaterial(csla);

                // Ignore non bearing walls
                if (wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT).AsInteger() == Keywords.NONE_BEARING)
                {
                    // Walls whose WALL_STRUCTURAL_SIGNIFICANT value equals Keywords.NONE_BEARING
                    // are left out with their own report, before any geometry is read.
                    ReportManager.CreateErrorReport(wall, "None Bearing Wall");
                    return false;
                }

                // AnalyticalModel
                slab.ANALYTICAL_MODEL = GetAnalyticalModel(wall.AnalyticalModel as AnalyticalModelWall);

                // add to writer
                writer.Slabs.Add(slab);
            }
            catch (Exception ex)
            {
                // Exceptions thrown by GetMaterial and GetAnalyticalModel carry their own texts.
                // The report therefore shows "No valid material found", "No valid analytical model
                // found" or "Failed in retrieving analytical model", depending on the step that
                // failed.
                ReportManager.CreateErrorReport(wall, ex.Message);
                return false;
            }
            return true;
        }

        // Processes the given floor.
        private bool ProcessFloor(Floor floor, R2F_File writer)
        {
            // Follows the wall path without the bearing check. The floor's curves are sorted with
            // the flag set to true, where the wall path passes false.
            try
            {
                Slab slab = new Slab();

                slab.ID = floor.Id.Value.ToString();
                slab.CATEGORY = floor.Category.Name;
                slab.TYPE = floor.FloorType.Name;

                // Material
                CompoundStructureLayerArray csla = null;
                try { csla = floor.FloorType.CompoundStructure.Layers; }
                catch
                {
                    ReportManager.CreateErrorReport(floor, "No material collection");
                    return false;
                }
                // The same rule as for walls applies: the first structural layer with both a
                // thickness and a material supplies the material and the thickness, and otherwise
                // the thrown message is reported below.
                slab.MATERIAL = GetMaterial(csla);

                // Analytical Model
                slab.ANALYTICAL_MODEL = GetAnalyticalModel(floor.AnalyticalModel as AnalyticalModelFloor);

                // add to writer
                writer.Slabs.Add(slab);
            }
            catch (Exception ex)
            {
                ReportManager.CreateErrorReport(floor, ex.Message);
                return false;
            }
            return true;
        }

        // Processes the given boundaryCondition.
        private bool ProcessBoundaryCondition(BoundaryConditions boundaryCondition, R2F_File writer)
        {
            try
            {
                // One Support is built per boundary condition. Its geometry depends on the
                // BOUNDARY_PARAM kind, while its state is read the same way for every kind.
                Support support = new Support();

                support.ID = boundaryCondition.Id.Value.ToString();
                support.CATEGORY = boundaryCondition.Category.Name;

                #region Point
                // The integer is compared with the Keywords type constants. A value matching none
                // leaves TYPE unset and ANALYTICAL_MODEL untouched, yet the support is still added
                // with a state.
                int SupportType = boundaryCondition.get_Parameter(BuiltInParameter.BOUNDARY_PARAM).AsInteger();

                // Point
                if (SupportType == Keywords.TYPE_POINT)
                {
                    support.TYPE = "POINT";
                    // A point support is stored as a curve holding a single point, with each
                    // coordinate converted from Revit's internal feet by
                    // UnitConverter.FeetToMillimeter.
                    support.ANALYTICAL_MODEL.Add(new Writer.Curve( new Point[] { new Point(
                        UnitConverter.FeetToMillimeter(boundaryCondition.Point.X),
                        UnitConverter.FeetToMillimeter(boundaryCondition.Point.Y),
                        UnitConverter.FeetToMillimeter(boundaryCondition.Point.Z))}));
                }
                #endregion
                #region Line
                // Line
                else if (Keywords.TYPE_LINE == SupportType)
                {
                    support.TYPE = "LINE";
                    Curve curve = null;
                    // Curves are read by index from 0 to NumCurves - 1 and appended in that order.
                    // Every piece converted from one Revit curve is kept, since AddRange takes the
                    // whole converted list.
                    for (int i = 0; i < boundaryCondition.NumCurves; i++)
                    {
                        curve = boundaryCondition.get_Curve(i);
                        support.ANALYTICAL_MODEL.AddRange(RevitGeometryConverter.ConvertCurve(ref curve));
                    }
                }
                #endregion
                #region Surface
                // Surface
                else if (Keywords.TYPE_AREA == SupportType)
                {
                    support.TYPE = "SURFACE";
                    // Area supports get geometry only from a host Floor. For any other host, the
                    // support is written as "SURFACE" with no curves.
                    Element hostEl = boundaryCondition.HostElement;
                    if (hostEl is Floor)
                    {
                        Floor hostFloor = hostEl as Floor;
                        AnalyticalModelFloor am = hostFloor.AnalyticalModel as AnalyticalModelFloor;

                        Curve curve = null;
                        // sort curves
                        List<Curve> curves = new List<Curve>();
                        foreach (Curve temp in am.Curves)
                        {
                            curves.Add(temp);
                        }
                        // The curves are copied into a list because SortCurves takes the list by
                        // ref. When sorting fails, the method returns false without a report of
                        // its own, and the support is not added.
                        if (!Contour.SortCurves(ref curves, true))
                        {
                            return false;
                        }

                        // export sorted curves
                        foreach (Curve temp in curves)
                        {
                            curve = temp;
                            support.ANALYTICAL_MODEL.AddRange(RevitGeometryConverter.ConvertCurve(ref curve));
                        }
                    }
                }
                #endregion
                #region SupportState

                // The state is read for every support kind, after the geometry, so a failure here
                // still drops the whole support through the catch below.
                support.STATE = GetSupportState(boundaryCondition);

                #endregion

                // add to writer
                writer.Supports.Add(support);
            }
            catch (Exception ex)
            {
                ReportManager.CreateErrorReport(boundaryCondition, ex.Message);
                return false;
            }
            return true;
        }

        // Processes the given column.
        private bool ProcessColumn(FamilyInstance column, R2F_File writer)
        {
            try
            {
                // Columns and beams both become Section records, each holding one analytical
                // curve, an orientation vector, a material, and start and end releases.
                Section section = new Section();

                section.ID = column.Id.Value.ToString();
                // CATEGORY is the StructuralType enum name, not the Revit category name used for
                // slabs and supports.
                section.CATEGORY = column.StructuralType.ToString();
                // TYPE joins the family name and the instance Name with one space; a family "F"
                // with instance name "N" gives "F N".
                section.TYPE = column.Symbol.Family.Name + " " + column.Name;

                // GetMaterial returns false when no material parameter is found or the by-category
                // fallback yields nothing. In that case section.MATERIAL stays the fresh default
                // object the overload created.
                if (!GetMaterial(column, out section.MATERIAL))
                {
                    // Setting 1 drops the column with an error, and setting 2 keeps it with a
                    // warning. When neither is set, the column is kept with the default material
                    // and no report.
                    if (settings.Settings.Column[1]) // abort
                    {
                        ReportManager.CreateErrorReport(column, "No valid material found");
                        return false;
                    }
                    else if (settings.Settings.Column[2]) // default
                    {
                        ReportManager.CreateWarningReport(column, "No valid material found" +
                            Environment.NewLine + "Material set to default \"N\\A\"");
                    }
                }

                // get orientation
                section.ORIENTATION = new Point(column.FacingOrientation.X,
                    column.FacingOrientation.Y,
                    column.FacingOrientation.Z);

                // get curve
                AnalyticalModelFrame analyticalModel = column.AnalyticalModel as AnalyticalModelFrame;
                // A column whose analytical model is not an AnalyticalModelFrame is skipped with a
                // report, since the section needs its curve.
                if (analyticalModel == null)
                {
                    ReportManager.CreateErrorReport(column, "No valid analytical model found");
                    return false;
                }
                Curve crv = analyticalModel.Curve;
                // Only the first element of the converted list is kept, so a Revit curve that
                // converts into several pieces contributes only its first piece. An empty list
                // throws, and that is reported below.
                section.ANALYTICAL_MODEL = RevitGeometryConverter.ConvertCurve(ref crv)[0];

                // get release state
                ListReleaseData(column, out section.START_RELEASE, out section.END_RELEASE);

                // add to writer
                writer.Sections.Add(section);
            }
            catch (Exception ex)
            {
                ReportManager.CreateErrorReport(column, ex.Message);
                return false;
            }
            return true;
        }

        // Processes the given beam.
        private bool ProcessBeam(FamilyInstance beam, R2F_File writer)
        {
            try
            {
                Section section = new Section();

                AnalyticalModelFrame analyticalModel = beam.AnalyticalModel as AnalyticalModelFrame;
                // The analytical model is checked before anything else. A beam without one returns
                // false with no report, unlike a column.
                if (analyticalModel == null) return false;

                section.ID = beam.Id.Value.ToString();
                // Braces are written with the Beam name, and other structural types keep their own
                // name. ListReleaseData below still receives the instance's real type, so a brace
                // reads the rigid release parameters rather than the truss ones.
                section.CATEGORY = (beam.StructuralType == Autodesk.Revit.Structural.Enums.StructuralType.Brace) ? Autodesk.Revit.Structural.Enums.StructuralType.Beam.ToString() : beam.StructuralType.ToString();
                section.TYPE = beam.Symbol.Family.Name + " " + beam.Name;

                // Beam[1] and Beam[2] play the same roles as the column settings: drop the beam
                // with an error, or keep it with a warning and the default material.
                if (!GetMaterial(beam, out section.MATERIAL))
                {
                    if (settings.Settings.Beam[1]) // abort
                    {
                        ReportManager.CreateErrorReport(beam, "No valid material found");
                        return false;
                    }
                    else if (settings.Settings.Beam[2]) // default
                    {
                        ReportManager.CreateWarningReport(beam, "No valid material found" +
                            Environment.NewLine + "Material set to default \"N\\A\"");
                    }
                }

                #region beam custom orientation
                // Set beam orientation
                double rotation = beam.get_Parameter(BuiltInParameter.STRUCTURAL_ROTATION).AsDouble();
                // The orientation starts as the unit vector along Z. It is turned by the
                // STRUCTURAL_ROTATION angle through Helper.RotatePoint2D, and the result is
                // written with X fixed at 0: (0, sin r, cos r).
                double pointZ = 1.0;
                double pointY = 0.0;
                Helper.RotatePoint2D(ref pointZ, ref pointY, rotation);

                section.ORIENTATION = new Point(0, pointY, pointZ);

                #endregion

                #region beam custom release state
                // get beam curve
                Curve crv = analyticalModel.Curve;
                // As for columns, only the first converted curve becomes the section's geometry.
                section.ANALYTICAL_MODEL = RevitGeometryConverter.ConvertCurve(ref crv)[0];

                // get release state
                ListReleaseData(beam, out section.START_RELEASE, out section.END_RELEASE);

                BeamEccentricity ecc = (BeamEccentricity)beam.get_Parameter(BuiltInParameter.BOUNDING_BOX_ALIGNMENT_USER_INPUT).AsInteger();

                if (BeamEccentricity.OTHER == ecc)
                {
                    double yecc = beam.get_Parameter(BuiltInParameter.HORIZONTAL_ALIGNMENT).AsDouble();
                    yecc = UnitConverter.FeetToMillimeter(yecc);
                }
                #endregion

                // add to writer
                writer.Sections.Add(section);
            }
            catch (Exception ex)
            {
                ReportManager.CreateErrorReport(beam, ex.Message);
                return false;
            }
            return true;
        }

        // Processes the given StructuralFoundation. (Continuous Footing)
        private bool ProcessStructuralFoundation(ContFooting contiuousFooting, R2F_File writer)
        {
            // Both footing kinds compare the integer of STRUCTURAL_REBAR_COVERTYPE_LOCATION_PARAM
            // with Keywords.NOT_FOR_ANALYSIS before anything else, and skip the footing with their
            // own report text.
            try
            {
                // if "Not for Analyis"
                if (Keywords.NOT_FOR_ANALYSIS == contiuousFooting.get_Parameter(BuiltInParameter.STRUCTURAL_REBAR_COVERTYPE_LOCATION_PARAM).AsInteger())
                {
                    ReportManager.CreateErrorReport(contiuousFooting, "Not for Analyis");
                    return false;
                }

                // A failing GetMaterial(ContFooting) call a few lines down returns false without a
                // report here, because that overload has already filed one.
                Slab slab = new Slab();

                slab.ID = contiuousFooting.Id.Value.ToString();
                slab.CATEGORY = contiuousFooting.Category.Name;
                slab.TYPE = contiuousFooting.FootingType.Name;

                // get material
                if (!GetMaterial(contiuousFooting, out slab.MATERIAL)) return false;

                // When AnalyticalModel is null, the slab is still added with whatever
                // ANALYTICAL_MODEL a new Slab holds. Only an existing model that yields no curves
                // stops the export.
                if (contiuousFooting.AnalyticalModel != null)
                {
                    // The outline is traced from the footing's solid, not from the analytical
                    // curves; the analytical model only supplies the elevation.
                    CreateAndGetAnalyticalModel(contiuousFooting, out slab.ANALYTICAL_MODEL);
                    // if create fails
                    if (slab.ANALYTICAL_MODEL.Count == 0)
                    {
                        ReportManager.CreateErrorReport(contiuousFooting, "Failed in retrieving analytical model");
                        return false;
                    }
                }

                writer.Slabs.Add(slab);
            }
            catch (Exception ex)
            {
                ReportManager.CreateErrorReport(contiuousFooting, ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Handles isolated footings, which are family instances in the foundation category. Unlike
        /// the continuous footing, a missing material only raises a warning, and the thickness
        /// comes from the family type's "Thickness" parameter rather than from the material lookup.
        /// </summary>
        private bool ProcessStructuralFoundation(FamilyInstance isolatedFooting, R2F_File writer)
        {
            try
            {
                // if "Not for Analyis"
                if (Keywords.NOT_FOR_ANALYSIS == isolatedFooting.get_Parameter(BuiltInParameter.STRUCTURAL_REBAR_COVERTYPE_LOCATION_PARAM).AsInteger())
                {
                    ReportManager.CreateErrorReport(isolatedFooting, "Not for Analyis");
                    return false;
                }

                Slab slab = new Slab();

                slab.ID = isolatedFooting.Id.Value.ToString();
                // CATEGORY is a fixed text here instead of the element's category name.
                slab.CATEGORY = "Structural Foundations";
                slab.TYPE = isolatedFooting.Name;

                // When compound stucture fails -> use family type parameters
                if (!GetMaterial(isolatedFooting, out slab.MATERIAL))
                {
                    ReportManager.CreateWarningReport(isolatedFooting, "No valid material found" +
                        Environment.NewLine + "Material set to default \"N\\A\"");
                }
                // get thickness from the family type
                slab.MATERIAL.Thickness = UnitConverter.FeetToMillimeter(isolatedFooting.Symbol.get_Parameter("Thickness").AsDouble());

                // The thickness above is set after the material fallback, so it is filled in even
                // when the material stays default. Any exception while reading it ends in the
                // catch below.
                if (isolatedFooting.AnalyticalModel != null)
                {
                    CreateAndGetAnalyticalModel(isolatedFooting, out slab.ANALYTICAL_MODEL);
                    // An empty outline returns false with no report of its own, unlike the
                    // continuous footing.
                    if (slab.ANALYTICAL_MODEL.Count == 0)
                        return false;
                }

                writer.Slabs.Add(slab);
            }
            catch (Exception ex)
            {
                ReportManager.CreateErrorReport(isolatedFooting, ex.Message);
                return false;
            }
            return true;
        }

        #endregion

        #region Help Get Methods
        
        #region Geometry
        /// <summary>
        /// Turns a wall's analytical curves into writer curves and throws, rather than returning
        /// false, on every failure, so callers report the exception message. The floor overload
        /// below is identical apart from passing true as the sort flag.
        /// </summary>
        private List<PribeDex.R2F.Writer.Curve> GetAnalyticalModel(AnalyticalModelWall analyticalModel)
        {
            // A null model, as when the element's AnalyticalModel is not of this class, and an
            // empty curve array both throw the same message.
            if ((analyticalModel == null) || (analyticalModel.Curves.Size == 0))
            {
                throw new Exception("No valid analytical model found");
            }

            Curve curve = null;
            // sort curves
            List<Curve> curves = new List<Curve>();
            // The curves are copied into a List because Contour.SortCurves reorders a list passed
            // by ref.
            foreach (Curve temp in analyticalModel.Curves)
            {
                curves.Add(temp);
            }
            if (!Contour.SortCurves(ref curves, false))
            {
                throw new Exception("Failed in retrieving analytical model");
            }

            // export sorted curves
            List<PribeDex.R2F.Writer.Curve> analMod = new List<Writer.Curve>();
            foreach (Curve temp in curves)
            {
                curve = temp;
                // The curve is copied into a local first, because ConvertCurve takes it by ref and
                // a foreach variable cannot be passed by ref. Every piece it returns is kept, in
                // sorted order.
                analMod.AddRange(RevitGeometryConverter.ConvertCurve(ref curve));
            }

            // Throws when conversion produced nothing even though the input had curves.
            if (analMod.Count == 0)
            {
                throw new Exception("No valid analytical model found");
            }
            return analMod;
        }
        /// <summary>
        /// Same steps as the wall overload; only the sort flag differs.
        /// </summary>
        private List<PribeDex.R2F.Writer.Curve> GetAnalyticalModel(AnalyticalModelFloor analyticalModel)
        {
            if ((analyticalModel == null) || (analyticalModel.Curves.Size == 0))
            {
                throw new Exception("No valid analytical model found");
            }

            Curve curve = null;
            // sort curves
            List<Curve> curves = new List<Curve>();
            foreach (Curve temp in analyticalModel.Curves)
            {
                curves.Add(temp);
            }
            if (!Contour.SortCurves(ref curves, true))
            {
                throw new Exception("Failed in retrieving analytical model");
            }

            // export sorted curves
            List<PribeDex.R2F.Writer.Curve> analMod = new List<Writer.Curve>();
            foreach (Curve temp in curves)
            {
                curve = temp;
                analMod.AddRange(RevitGeometryConverter.ConvertCurve(ref curve));
            }

            if (analMod.Count == 0)
            {
                throw new Exception("No valid analytical model found");
            }
            return analMod;
        }

        /// <summary>
        /// Builds a continuous footing outline from geometry. It takes the first solid of the
        /// element and the first horizontal planar face on it, triangulates that face, and links
        /// the mesh vertices in stored order into two-point curves at the analytical model's base
        /// elevation. If no solid or no such face exists, the list stays empty and the caller
        /// reports it.
        /// </summary>
        private void CreateAndGetAnalyticalModel(ContFooting continuousFooting, out List<PribeDex.R2F.Writer.Curve> analyticalModel)
        {
            // The list is created first so the out parameter is always assigned, even when no face
            // is found.
            analyticalModel = new List<PribeDex.R2F.Writer.Curve>();

            Autodesk.Revit.Geometry.Element ele = continuousFooting.get_Geometry(new Options());
            foreach (GeometryObject geomObj in ele.Objects)
            {
                if (geomObj is Autodesk.Revit.Geometry.Solid)
                {
                    Autodesk.Revit.Geometry.Solid solid = geomObj as Autodesk.Revit.Geometry.Solid;
                    foreach (Autodesk.Revit.Geometry.Face face in solid.Faces)
                    {
                        // Planar face normals are unit length, so |Z| >= 1 selects faces that are
                        // horizontal to within floating point error. Only the first such face of
                        // the first solid is used, because of the break statements below; faces
                        // that are not planar are passed over.
                        Autodesk.Revit.Geometry.PlanarFace item = face as Autodesk.Revit.Geometry.PlanarFace;
                        if (null != item && 1 <= Math.Abs(item.Normal.Z))
                        {
                            // Triangulate yields a mesh whose vertices are used below in their
                            // stored order.
                            Mesh mesh = item.Triangulate();

                            AnalyticalModel3D linkedAModel = continuousFooting.AnalyticalModel as AnalyticalModel3D;
                            // The elevation comes from the first endpoint of the first curve of
                            // the 3D analytical model. If the model is not an AnalyticalModel3D,
                            // the cast gives null and the resulting exception reaches the caller's
                            // catch.
                            double baseElevation = linkedAModel.Curves[0].get_EndPoint(0).Z;

                            XYZ tmpPoint, tmpPoint2;
                            // For n vertices, this loop adds n - 1 segments from vertex i - 1 to
                            // vertex i, each with both ends moved to the base elevation; with 4
                            // vertices it adds 0→1, 1→2 and 2→3.
                            for (int i = 1; i < mesh.Vertices.Size; i++)
                            {
                                tmpPoint = new XYZ(mesh.Vertices[i - 1]);
                                tmpPoint.Z = baseElevation;
                                tmpPoint2 = new XYZ(mesh.Vertices[i]);
                                tmpPoint2.Z = baseElevation;
                                analyticalModel.Add(new Writer.Curve(new Point[] 
                                    {   RevitGeometryConverter.FeetToMmPoint(tmpPoint), 
                                        RevitGeometryConverter.FeetToMmPoint(tmpPoint2) 
                                    }));
                            }
                            // add line between first and last vertice
                            tmpPoint = new XYZ(mesh.Vertices[mesh.Vertices.Size - 1]);
                            // The closing segment runs from the last vertex back to vertex 0, so 4
                            // vertices give 4 segments in all.
                            tmpPoint.Z = baseElevation;
                            tmpPoint2 = new XYZ(mesh.Vertices[0]);
                            tmpPoint2.Z = baseElevation;
                            analyticalModel.Add(new Writer.Curve(new Point[] 
                                    {   RevitGeometryConverter.FeetToMmPoint(tmpPoint), 
                                        RevitGeometryConverter.FeetToMmPoint(tmpPoint2) 
                                    }));
                            // This break stops after the first horizontal face, and the outer
                            // break stops after the first solid, whether or not that solid had
                            // such a face.
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Builds an isolated footing outline, first as a rectangle from the family type's size
        /// parameters. If any step of that throws, it traces a horizontal planar face of the
        /// family's symbol geometry instead.
        /// </summary>
        private void CreateAndGetAnalyticalModel(FamilyInstance isolatedFooting, out List<Writer.Curve> analyticalModel)
        {
            /// create from values
            analyticalModel = new List<PribeDex.R2F.Writer.Curve>();

            #region create from values
            // Any exception in this block, for example from a Location that is not a
            // LocationPoint, sends control to the geometry path below.
            try
            {
                // sizeLength takes the WIDTH parameter and sizeWidth the LENGTH parameter. The
                // first spans local X and the second local Y in the corners below.
                double sizeLength = isolatedFooting.Symbol.get_Parameter(BuiltInParameter.STRUCTURAL_FOUNDATION_WIDTH).AsDouble();
                double sizeWidth = isolatedFooting.Symbol.get_Parameter(BuiltInParameter.STRUCTURAL_FOUNDATION_LENGTH).AsDouble();
                // The placement rotation is applied to each corner through Helper.RotatePoint2D
                // before the corner is moved to the analytical location.
                double fiRotation = (isolatedFooting.Location as LocationPoint).Rotation;
                XYZ fiPoint = (isolatedFooting.AnalyticalModel as AnalyticalModelLocation).Point;

                // Corners are taken about the footing centre as (-L/2, -W/2), (-L/2, +W/2), (+L/2,
                // +W/2) and (+L/2, -W/2), with L = sizeLength and W = sizeWidth. For L = 4 ft and
                // W = 2 ft, this gives (-2, -1), (-2, 1), (2, 1) and (2, -1) before rotation.
                double pointX = -(sizeLength / 2);
                double pointY = -(sizeWidth / 2);
                Helper.RotatePoint2D(ref pointX, ref pointY, fiRotation);
                XYZ point00 = new XYZ(pointX, pointY, 0);
                // Corner Z is 0 before this addition, so each corner takes the analytical point's
                // elevation along with its X and Y offset.
                point00 += fiPoint;

                pointX = -(sizeLength / 2);
                pointY = (sizeWidth / 2);
                Helper.RotatePoint2D(ref pointX, ref pointY, fiRotation);
                XYZ point01 = new XYZ(pointX, pointY, 0);
                point01 += fiPoint;

                pointX = (sizeLength / 2);
                pointY = (sizeWidth / 2);
                Helper.RotatePoint2D(ref pointX, ref pointY, fiRotation);
                XYZ point11 = new XYZ(pointX, pointY, 0);
                point11 += fiPoint;

                pointX = (sizeLength / 2);
                pointY = -(sizeWidth / 2);
                Helper.RotatePoint2D(ref pointX, ref pointY, fiRotation);
                XYZ point10 = new XYZ(pointX, pointY, 0);
                point10 += fiPoint;

                // The four curves run 00→01→11→10→00, a closed loop, with every point converted
                // from feet to millimetres.
                analyticalModel.Add(new Writer.Curve(new Writer.Point[]
                    {
                        RevitGeometryConverter.FeetToMmPoint(point00),
                        RevitGeometryConverter.FeetToMmPoint(point01)
                    }));
                analyticalModel.Add(new Writer.Curve(new Writer.Point[]
                    {
                        RevitGeometryConverter.FeetToMmPoint(point01),
                        RevitGeometryConverter.FeetToMmPoint(point11)
                    }));
                analyticalModel.Add(new Writer.Curve(new Writer.Point[]
                    {
                        RevitGeometryConverter.FeetToMmPoint(point11),
                        RevitGeometryConverter.FeetToMmPoint(point10)
                    }));
                analyticalModel.Add(new Writer.Curve(new Writer.Point[]
                    {
                        RevitGeometryConverter.FeetToMmPoint(point10),
                        RevitGeometryConverter.FeetToMmPoint(point00)
                    }));
                // Returning here skips the geometry path, which runs only after an exception.
                return;
            }
            catch
            {
                // fall back to the footing geometry
            }
            #endregion

            #region create from geometry
            // Fallback path: the first geometry Instance of the footing is used, and its symbol
            // geometry supplies the face.
            Autodesk.Revit.Geometry.Element ele = isolatedFooting.get_Geometry(new Options());
            Autodesk.Revit.Geometry.Instance ins = null;
            foreach (GeometryObject geomObj in ele.Objects)
            {
                if (geomObj is Autodesk.Revit.Geometry.Instance)
                {
                    ins = geomObj as Autodesk.Revit.Geometry.Instance;
                    break;
                }
            }
            // Symbol geometry is in the family's own coordinates, which is why the points are
            // rotated and moved below. As in the continuous footing path, only the first solid and
            // its first horizontal planar face are used.
            foreach (GeometryObject geomObj in ins.SymbolGeometry.Objects)
            {
                if (geomObj is Autodesk.Revit.Geometry.Solid)
                {
                    Autodesk.Revit.Geometry.Solid solid = geomObj as Autodesk.Revit.Geometry.Solid;
                    foreach (Autodesk.Revit.Geometry.Face face in solid.Faces)
                    {
                        Autodesk.Revit.Geometry.PlanarFace item = face as Autodesk.Revit.Geometry.PlanarFace;
                        if (null != item && 1 <= Math.Abs(item.Normal.Z))
                        {
                            Mesh mesh = item.Triangulate();

                            // The analytical location point and the instance rotation are read
                            // once, when the face is found.
                            XYZ anModLocPoint = (isolatedFooting.AnalyticalModel as AnalyticalModelLocation).Point;
                            double rotation = (isolatedFooting.Location as LocationPoint).Rotation;

                            XYZ tmpPoint, tmpPoint2;
                            double X = 0;
                            double Y = 0;
                            // Each vertex is flattened to Z = 0, rotated by the instance rotation,
                            // and then moved by the analytical point, in that order; moving before
                            // rotating would turn the offset as well. Consecutive vertices form n
                            // - 1 segments, and the closing segment below makes n.
                            for (int i = 1; i < mesh.Vertices.Size; i++)
                            {
                                tmpPoint = new XYZ(mesh.Vertices[i - 1]);
                                tmpPoint.Z = 0;
                                tmpPoint2 = new XYZ(mesh.Vertices[i]);
                                tmpPoint2.Z = 0;

                                X = tmpPoint.X; Y = tmpPoint.Y;
                                Helper.RotatePoint2D(ref X, ref Y, rotation);
                                tmpPoint.X = X; tmpPoint.Y = Y;

                                X = tmpPoint2.X; Y = tmpPoint2.Y;
                                Helper.RotatePoint2D(ref X, ref Y, rotation);
                                tmpPoint2.X = X; tmpPoint2.Y = Y;

                                tmpPoint += anModLocPoint;
                                tmpPoint2 += anModLocPoint;

                                analyticalModel.Add(new Writer.Curve(new Point[] 
                                    {   RevitGeometryConverter.FeetToMmPoint(tmpPoint), 
                                        RevitGeometryConverter.FeetToMmPoint(tmpPoint2) 
                                    }));
                            }
                            // add line between first and last vertice
                            tmpPoint = new XYZ(mesh.Vertices[mesh.Vertices.Size - 1]);
                            tmpPoint.Z = 0;
                            tmpPoint2 = new XYZ(mesh.Vertices[0]);
                            tmpPoint2.Z = 0;

                            X = tmpPoint.X; Y = tmpPoint.Y;
                            Helper.RotatePoint2D(ref X, ref Y, rotation);
                            tmpPoint.X = X; tmpPoint.Y = Y;

                            X = tmpPoint2.X; Y = tmpPoint2.Y;
                            Helper.RotatePoint2D(ref X, ref Y, rotation);
                            tmpPoint2.X = X; tmpPoint2.Y = Y;

                            tmpPoint += anModLocPoint;
                            tmpPoint2 += anModLocPoint;

                            analyticalModel.Add(new Writer.Curve(new Point[] 
                                   {   RevitGeometryConverter.FeetToMmPoint(tmpPoint), 
                                       RevitGeometryConverter.FeetToMmPoint(tmpPoint2) 
                                   }));
                            // The same first-face and first-solid breaks apply as in the
                            // continuous footing path. If the symbol has no such face, the list
                            // stays empty and ProcessStructuralFoundation returns false.
                            break;
                        }
                    }
                    break;
                }
            }
            #endregion
        }
        #endregion

        #region Material
        /// <summary>
        /// Picks the first qualifying layer in array order and never combines layers, so a wall's
        /// or floor's material and thickness come from that single layer.
        /// </summary>
        private PribeDex.R2F.Writer.Material GetMaterial(CompoundStructureLayerArray cslArray)
        {
            PribeDex.R2F.Writer.Material R2FMaterial = new PribeDex.R2F.Writer.Material();

            #region Create from compound structure definition
            foreach (CompoundStructureLayer layer in cslArray)
            {
                // A layer qualifies on the Structure function or on a function whose integer value
                // is 200; layers with any other function are passed over.
                if (Autodesk.Revit.Structural.Enums.CompoundStructureLayerFunction.Structure == layer.Function || 200 == (int)layer.Function)
                {
                    // Zero-thickness layers and layers without a material are passed over, so a
                    // structural layer counts only when it has both.
                    if (0 < layer.Thickness && layer.Material != null)
                    {
                        // Type is the material's STRUCTURAL_MATERIAL_TYPE integer, and the name is
                        // the material name. For example, layers (finish, 0.05 ft) then
                        // (Structure, 0.65 ft, concrete) yield the concrete layer, with 0.65 ft
                        // converted to millimetres as Thickness.
                        R2FMaterial.Type = layer.Material.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE).AsInteger();
                        R2FMaterial.MaterialName = layer.Material.Name;
                        R2FMaterial.Thickness = UnitConverter.FeetToMillimeter(layer.Thickness);
                        return R2FMaterial;
                    }
                }
            }

            // Also reached for an empty array. The throw is how callers learn of the failure: the
            // outer catch in ProcessWall and ProcessFloor reports this message.
            throw new Exception("No valid material found");

            #endregion
        }
        /// <summary>
        /// Reads the material of a frame or footing instance through its first material-typed
        /// parameter; Thickness is never set here. Returns true only when a material was resolved,
        /// and the out value is a new default object on every path.
        /// </summary>
        public bool GetMaterial(FamilyInstance fi, out PribeDex.R2F.Writer.Material material)
        {
            material = new PribeDex.R2F.Writer.Material();

            #region Create from family parameter
            Parameter matPara = null;
            // The first material-typed parameter in enumeration order wins, even if the instance
            // has several.
            foreach (Parameter para in fi.Parameters)
            {
                if (ParameterType.Material == para.Definition.ParameterType)
                {
                    matPara = para;
                    break;
                }
            }

            if (matPara != null)
            {
                ElementId eleId = matPara.AsElementId();

                // -1 marks the by-category setting, and then the category's material is used. If
                // the instance has no category or the category has no material, the method falls
                // through to false.
                if (-1 == eleId.Value)  // Material is set to <By Cagegory>
                {
                    if (fi.Category != null && fi.Category.Material != null)
                    {
                        Material tmp = fi.Category.Material;
                        material.Type = tmp.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE).AsInteger();
                        material.MaterialName = tmp.Name;
                        return true;
                    }
                }
                else
                {
                    // Any id other than -1 is looked up in the document's material table, and the
                    // found material supplies type and name.
                    Material tmp = fi.Document.Settings.Materials[eleId];
                    material.Type = tmp.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE).AsInteger();
                    material.MaterialName = tmp.Name;
                    return true;
                }
            }
            // Also reached when no parameter has the Material type.
            return false;
            #endregion
        }
        /// <summary>
        /// Fills the material from the footing type's FOOTING_MATERIAL parameter and the thickness
        /// from FOUNDATION_THICKNESS. It returns true also when get_Parameter gives null, leaving a
        /// default material. It returns false only after an exception, which it reports itself.
        /// </summary>
        public bool GetMaterial(ContFooting cf, out PribeDex.R2F.Writer.Material R2FMaterial)
        {
            R2FMaterial = new PribeDex.R2F.Writer.Material();
            // get material
            Parameter para = null;
            if (null != (para = cf.FootingType.get_Parameter(BuiltInParameter.FOOTING_MATERIAL)))
            {
                try
                {
                    ElementId materialID = para.AsElementId();
                    // A negative id is not looked up, so name and type stay default, but the
                    // thickness is still read below.
                    if (0 <= materialID.Value)
                    {
                        Element linkedElement = revitApp.ActiveDocument.get_Element(ref materialID);
                        Material material;
                        if (null != (material = linkedElement as Material))
                        {
                            R2FMaterial.Type = material.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE).AsInteger();
                            R2FMaterial.MaterialName = material.Name;
                        }
                    }
                    // The thickness is read only inside this branch, so a type whose material
                    // parameter is absent gets no thickness either.
                    para = cf.FootingType.get_Parameter(BuiltInParameter.FOUNDATION_THICKNESS);
                    R2FMaterial.Thickness = UnitConverter.FeetToMillimeter(para.AsDouble());
                }
                catch
                {
                    // Any exception in the lookup or in the thickness read becomes this single
                    // report text.
                    ReportManager.CreateErrorReport(cf, "No valid material found");
                    return false;
                }

            }
            return true;
        }
        #endregion

        #region SupportState
        /// <summary>
        /// Turns a boundary condition's six Revit states into two three-component points: the first
        /// holds the translational values per axis and the second the rotational ones. Each state
        /// is compared with Keywords.RIGID, FREE and SPRING, and a state matching none leaves that
        /// component at 0.
        /// </summary>
        private PribeDex.R2F.Writer.SupportState GetSupportState(BoundaryConditions bc)
        {
            // RevitSupportType receives the three translation states and PribeDexConstraint the
            // three rotation states.
            int[] PribeDexConstraint = new int[3];
            int[] RevitSupportType = new int[3];
            double[] RevitDisp = new double[3];
            double[] RevitSpring = new double[3];

            #region Set the state of the constrint in R2F format
            RevitSupportType[0] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISPLACEMENT_X).AsInteger();
            RevitSupportType[1] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISPLACEMENT_Y).AsInteger();
            RevitSupportType[2] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISPLACEMENT_Z).AsInteger();
            PribeDexConstraint[0] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_ROTATION_X).AsInteger();
            PribeDexConstraint[1] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_ROTATION_Y).AsInteger();
            PribeDexConstraint[2] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_ROTATION_Z).AsInteger();

            for (int i = 0; i < 3; i++)
            {
                switch (RevitSupportType[i])
                {
                    case Keywords.RIGID: // Fixed
                        // A fixed component is written as this very large value rather than as a
                        // flag.
                        RevitDisp[i] = 999999999999999999999.00;
                        break;
                    case Keywords.FREE: // Free
                        RevitDisp[i] = Keywords.COMPONENT_FREE;
                        break;
                    case Keywords.SPRING: // Prescribed Displacement
                        {
                            // The prescribed value read from the axis's DISP_VAL parameter is
                            // multiplied by 0.001, so a value of 5000 is written as 5.
                            double factor = 0.001;
                            if (0 == i) // X
                            {
                                RevitDisp[i] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISP_VAL_X).AsDouble();
                                RevitDisp[i] *= factor;
                            }
                            else if (1 == i) // Y
                            {
                                RevitDisp[i] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISP_VAL_Y).AsDouble();
                                RevitDisp[i] *= factor;
                            }
                            else if (2 == i) // Z
                            {
                                RevitDisp[i] = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISP_VAL_Z).AsDouble();
                                RevitDisp[i] *= factor;
                            }
                        }
                        break;
                    default: break;
                }
            }
            // Rotations use the same three cases. A fixed or free component gets the same values
            // as above, and a spring value passes through UnitConverter.ConvertSpringModulus
            // instead of the 0.001 factor.
            for (int i = 0; i < 3; i++)
            {
                if (PribeDexConstraint[i] == Keywords.RIGID) // Fixed
                {
                    RevitSpring[i] = 999999999999999999999.00;
                }
                else if (Keywords.FREE == PribeDexConstraint[i]) // Free
                {
                    RevitSpring[i] = Keywords.COMPONENT_FREE;
                }
                else if (Keywords.SPRING == PribeDexConstraint[i]) // Prescribed Rotation
                {
                    if (i == 0) // X
                    {
                        double rotVal = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_ROT_VAL_X).AsDouble();
                        RevitSpring[i] = UnitConverter.ConvertSpringModulus(rotVal);
                    }
                    else if (i == 1) // Y
                    {
                        double rotVal = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_ROT_VAL_Y).AsDouble();
                        RevitSpring[i] = UnitConverter.ConvertSpringModulus(rotVal);
                    }
                    else if (i == 2) // Z
                    {
                        double rotVal = bc.get_Parameter(BuiltInParameter.BOUNDARY_CONDITONS_ROT_VAL_Z).AsDouble();
                        RevitSpring[i] = UnitConverter.ConvertSpringModulus(rotVal);
                    }
                }
            }
            #endregion

            // For example, X fixed, Y free and Z spring with 5000 give a first point of
            // (999999999999999999999, COMPONENT_FREE, 5).
            return new PribeDex.R2F.Writer.SupportState(new Point(RevitDisp), new Point(RevitSpring));
        }

        /// <summary>
        /// Reads the start and end release states of a frame instance according to its
        /// StructuralType. The values are the raw parameter integers, not mapped through Keywords,
        /// and being static the method uses no Exporter state.
        /// </summary>
        public static void ListReleaseData(FamilyInstance fi, out PribeDex.R2F.Writer.SupportState StartRelease, out PribeDex.R2F.Writer.SupportState EndRelease)
        {
            #region Rigid

            // Columns and braces read the RIGID parameters. The start point takes HOR_RIGID for X,
            // Y, RX and RY and VER_RIGID for Z and RZ, while the end point reads VER_RIGID for all
            // six.
            if (Autodesk.Revit.Structural.Enums.StructuralType.Column == fi.StructuralType ||
                Autodesk.Revit.Structural.Enums.StructuralType.Brace == fi.StructuralType)
            {
                int releaseStateX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_HOR_RIGID_X).AsInteger();
                int releaseStateY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_HOR_RIGID_Y).AsInteger();
                int releaseStateZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_Z).AsInteger();
                int releaseStateRX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_HOR_RIGID_ROT_X).AsInteger();
                int releaseStateRY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_HOR_RIGID_ROT_Y).AsInteger();
                int releaseStateRZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_ROT_Z).AsInteger();
                StartRelease = new PribeDex.R2F.Writer.SupportState(
                    new Point(releaseStateX, releaseStateY, releaseStateZ),
                    new Point(releaseStateRX, releaseStateRY, releaseStateRZ)
                    );

                releaseStateX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_X).AsInteger();
                releaseStateY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_Y).AsInteger();
                releaseStateZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_Z).AsInteger();
                releaseStateRX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_ROT_X).AsInteger();
                releaseStateRY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_ROT_Y).AsInteger();
                releaseStateRZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_VER_RIGID_ROT_Z).AsInteger();
                EndRelease = new PribeDex.R2F.Writer.SupportState(
                    new Point(releaseStateX, releaseStateY, releaseStateZ),
                    new Point(releaseStateRX, releaseStateRY, releaseStateRZ)
                    );
            }

            #endregion
            #region Truss

            else if (Autodesk.Revit.Structural.Enums.StructuralType.Beam == fi.StructuralType)
            {
                // Beams read the TRUSS parameters. Start and end are built from the same six
                // parameters, so they always hold equal values.
                int releaseStateX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_X).AsInteger();
                int releaseStateY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_Y).AsInteger();
                int releaseStateZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_Z).AsInteger();
                int releaseStateRX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_ROT_X).AsInteger();
                int releaseStateRY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_ROT_Y).AsInteger();
                int releaseStateRZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_ROT_Z).AsInteger();
                StartRelease = new PribeDex.R2F.Writer.SupportState(
                    new Point(releaseStateX, releaseStateY, releaseStateZ),
                    new Point(releaseStateRX, releaseStateRY, releaseStateRZ)
                    );

                releaseStateX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_X).AsInteger();
                releaseStateY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_Y).AsInteger();
                releaseStateZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_Z).AsInteger();
                releaseStateRX = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_ROT_X).AsInteger();
                releaseStateRY = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_ROT_Y).AsInteger();
                releaseStateRZ = fi.get_Parameter(BuiltInParameter.START_END_RELEASE_TRUSS_ROT_Z).AsInteger();
                EndRelease = new PribeDex.R2F.Writer.SupportState(
                    new Point(releaseStateX, releaseStateY, releaseStateZ),
                    new Point(releaseStateRX, releaseStateRY, releaseStateRZ)
                    );
            }
            #endregion
            #region Undefined
            else
            {
                // Any other structural type gets two default states.
                StartRelease = new PribeDex.R2F.Writer.SupportState();
                EndRelease = new PribeDex.R2F.Writer.SupportState();
            }
            #endregion
        }
        #endregion
        #region Other
        /// <summary>
        /// Collects candidates in three steps: a type filter built from the settings, removal of
        /// family instances in disabled categories, and narrowing to the current selection when
        /// anything is selected.
        /// </summary>
        private List<Element> GetElementsForExport(Autodesk.Revit.Application app)
        {
            List<Element> elements = new List<Element>();

            // Each enabled kind adds its type to the filter, joined by a logical OR when a filter
            // already exists, so one query returns all enabled kinds.
            Autodesk.Revit.Filter filter = null;

            if (settings.Settings.Wall.Options[0]) // Export walls.
            {
                if (filter == null)
                {
                    filter = app.Create.Filter.NewTypeFilter(typeof(Wall));
                }
                else
                {
                    filter = app.Create.Filter.NewLogicOrFilter(filter,
                        app.Create.Filter.NewTypeFilter(typeof(Wall)));
                }
            }

            if (settings.Settings.Floor.Options[0]) // Export floors
            {
                if (filter == null)
                {
                    filter = app.Create.Filter.NewTypeFilter(typeof(Floor));
                }
                else
                {
                    filter = app.Create.Filter.NewLogicOrFilter(filter,
                        app.Create.Filter.NewTypeFilter(typeof(Floor)));
                }
            }
            if (settings.Settings.BoundaryCondition.Options[0]) // Export BounderyCondition
            {
                if (filter == null)
                {
                    filter = app.Create.Filter.NewTypeFilter(typeof(BoundaryConditions));
                }
                else
                {
                    filter = app.Create.Filter.NewLogicOrFilter(filter,
                        app.Create.Filter.NewTypeFilter(typeof(BoundaryConditions)));
                }
            }
            if (settings.Settings.ContinuousFooting.Options[0]) // Export ContinuousFooting
            {
                if (filter == null)
                {
                    filter = app.Create.Filter.NewTypeFilter(typeof(ContFooting));
                }
                else
                {
                    filter = app.Create.Filter.NewLogicOrFilter(filter,
                        app.Create.Filter.NewTypeFilter(typeof(ContFooting)));
                }
            }
            // FamilyInstance is always added, whatever the settings, because columns, beams and
            // isolated footings are family instances and are filtered by category afterwards. As a
            // result, filter is never null at the check below.
            if (filter == null)
            {
                filter = app.Create.Filter.NewTypeFilter(typeof(FamilyInstance));
            }
            else
            {
                filter = app.Create.Filter.NewLogicOrFilter(filter,
                    app.Create.Filter.NewTypeFilter(typeof(FamilyInstance)));
            }

            if (filter != null)
            {
                // get_Elements appends the matches to the list passed in.
                app.ActiveDocument.get_Elements(filter, elements);
            }

            // An index loop is used because items are removed in place.
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i] is FamilyInstance) // Need to check if this element is a derived class.
                {
                    FamilyInstance fi = elements[i] as FamilyInstance;
                    ElementId categoryId = fi.Category.Id;

                    if (!settings.Settings.Beam.Options[0]) // Don't export beams
                    {
                        if (StructuralFraming.Id.Equals(categoryId))
                        {
                            // After RemoveAt, the next element moves into index i, so i-- undoes
                            // the loop's i++ and that element is checked too; removing index 3
                            // keeps i at 3 on the next pass.
                            elements.RemoveAt(i); i--; continue;
                        }
                    }

                    if (!settings.Settings.Column.Options[0]) // Don't export columns
                    {
                        if (StructuralColumn.Id.Equals(categoryId))
                        {
                            elements.RemoveAt(i); i--; continue;
                        }
                    }

                    if (!settings.Settings.IsolatedFooting.Options[0]) // don't export isolated footings
                    {
                        if (StructuralFoundation.Id.Equals(categoryId))
                        {
                            elements.RemoveAt(i); i--; continue;
                        }
                    }
                }
            }

            // check for preselected elements
            List<Element> selectedElements = new List<Element>();
            // With a selection, only elements that are both selected and passed by the filters are
            // exported, in selection order. Selected elements of other kinds are dropped without a
            // report.
            if (0 < app.ActiveDocument.Selection.Elements.Size)
            {
                ElementSet eleSet = app.ActiveDocument.Selection.Elements;
                foreach (Element tmpSelected in eleSet)
                {
                    foreach (Element tmpElement in elements)
                    {
                        // Elements are matched by UniqueId, and the break stops at the first
                        // match, so each selected element is added at most once.
                        if (tmpSelected.UniqueId == tmpElement.UniqueId)
                        {
                            selectedElements.Add(tmpElement);
                            break;
                        }
                    }
                }
            }
            else
            {
                // With nothing selected, the whole filtered list is exported.
                selectedElements.AddRange(elements);
            }

            return selectedElements;
        }
        #endregion
        #endregion
        #endregion
        #region private properties
        
        // prop: FileFilters
        private const string R2F_Filter = "Revit to FEM-Design files (*.r2f)|*.r2f";

        
        // prop: Categories
        Autodesk.Revit.Category StructuralColumn, StructuralFraming, StructuralFoundation;
        
        // prop: program specific
        private Autodesk.Revit.Application revitApp;
        /// <summary>
        /// Created in the constructor and only read afterwards. Its Options[0] switches and
        /// material entries steer both gathering and the material fallbacks.
        /// </summary>
        private ExportSettings settings;

        // prop: Counters
        int elementsProcessed = 0;

        #endregion
    }
}
