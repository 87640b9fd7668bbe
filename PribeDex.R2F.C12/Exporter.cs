using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;

using PribeDex.R2F.Common;
using PribeDex.R2F.Writer;
using System.Windows.Forms;
using PribeDex.R2F.Common.FD;

namespace PribeDex.R2F.C12
{
    public class Exporter
    {
        private const string R2F_Filter = "Revit to FEM-Design files (*.r2f)|*.r2f";
        private UIApplication revitApp = null;
        private ExportSettings settings = null;

        /// <summary>
        /// The number of the elements exported to FEM-Design
        /// </summary>
        private int elementsExported = 0;

        /// <summary>
        /// The total number of the elements found in the Revit model
        /// </summary>
        private int elementsProcessed = 0;

        public Exporter(UIApplication application)
        {
            revitApp = application;
            settings = new ExportSettings(); 
        }

        public bool Start(PribeDex.R2F.Common.FD.Version versionToLaunch)
        {
            ReportManager.ClearReports();
            // The export always goes to the same fixed file in the TEMP folder, so each run
            // overwrites the previous one.
            string fileName = System.Environment.GetEnvironmentVariable("TEMP") + "\\RevitExport.r2f";
            ExportElements(fileName);
            string message = elementsExported + " / " + elementsProcessed + " Elements exported!";
            // The analysis program is offered only when at least one element was exported. With
            // zero elements the dialog shows just the count and never the file.
            if (elementsExported > 0)
            {
                ReportManager.ShowResultDialog(revitApp, message, fileName, versionToLaunch);
            }
            else
            {
                ReportManager.ShowResultDialog(revitApp, message);
            }
            return true;
        }

        public bool Start()
        {
            ReportManager.ClearReports();
            string fileName = "";
            // If the user cancels the dialog, nothing is exported and no result dialog is shown.
            if (!DisplaySaveDialog(out fileName))
            {
                return false;
            }
            ExportElements(fileName);
            string message = elementsExported + " / " + elementsProcessed + " Elements exported!";
            ReportManager.ShowResultDialog(revitApp, message);
            return true;
        }

        /// <summary>
        /// Exports the Walls, Floors, Boundary Conditions, Beams, Columns & Continuous/Isolated footings from Revit AM to FEM-Design files
        /// </summary>
        /// <param name="fileName">The file path to create the r2f file</param>
        private void ExportElements(string fileName)
        {
            // The counters restart here, so the result message counts this export alone.
            elementsExported = 0;
            elementsProcessed = 0;
            Writer.R2F writer = new Writer.R2F();
            ExportElements elements = new ExportElements(revitApp);
            // All reads run inside one transaction, which is committed before the file is written.
            // A failing element is caught in its own Process method, so the loop and the commit
            // still run.
            Transaction transaction = new Transaction(revitApp.ActiveUIDocument.Document, "Export To FEM-Design");
            transaction.Start();
            // Element kinds are written in a fixed order: walls, floors, supports, beams, columns,
            // continuous footings, then isolated footings. Every element found adds to
            // elementsProcessed, and only those whose Process method returns true add to
            // elementsExported.
            foreach (var item in elements.Walls)
            {
                elementsProcessed++;
                if (ProcessWall(item, writer)) { elementsExported++; }
            }
            foreach (var item in elements.Floors)
            {
                elementsProcessed++;
                if (ProcessFloor(item, writer)) { elementsExported++; }
            }
            foreach (var item in elements.BoundaryConditions)
            {
                elementsProcessed++;
                if (ProcessBoundaryCondition(item, writer)) { elementsExported++; }
            }
            foreach (var item in elements.Beams)
            {
                elementsProcessed++;
                if (ProcessBeam(item, writer)) { elementsExported++; }
            }
            foreach (var item in elements.Columns)
            {
                elementsProcessed++;
                if (ProcessColumn(item, writer)) { elementsExported++; }
            }
            foreach (var item in elements.ContinuousFootings)
            {
                elementsProcessed++;
                if (ProcessStructuralFoundation(item, writer)) { elementsExported++; }
            }
            foreach (var item in elements.IsolatedFootings)
            {
                elementsProcessed++;
                if (ProcessStructuralFoundation(item, writer)) { elementsExported++; }
            }
            transaction.Commit();
            // Serialization happens only after every element has been visited, so one file holds
            // all element kinds together.
            writer.Serialize(fileName);
        }


        /// <summary>
        /// Displays the save dialog
        /// </summary>
        /// <param name="fileName">The file path as a result of the save dialog</param>
        /// <returns>true if succeded; otherwise false</returns>
        private bool DisplaySaveDialog(out string fileName)
        {
            System.Windows.Forms.SaveFileDialog fileDialog = new System.Windows.Forms.SaveFileDialog();
            fileDialog.Filter = R2F_Filter;
            // A ".rvt" ending of the document title is dropped to suggest a file name. For
            // example, "Tower.rvt" becomes "Tower"; a title without it is used whole.
            string title = revitApp.ActiveUIDocument.Document.Title;
            fileDialog.FileName = title.EndsWith(".rvt", StringComparison.OrdinalIgnoreCase) ? title.Substring(0, title.Length - 4) : title;
            if (System.Windows.Forms.DialogResult.OK == fileDialog.ShowDialog())
            {
                fileName = fileDialog.FileName;
                fileDialog.Dispose();
                return true;
            }
            fileDialog.Dispose();
            fileName = string.Empty;
            return false;
        }

        /// <summary>
        /// Extracts the data from the given Walls and adds them in the PribeDex.R2F.Writer.R2F class.
        /// </summary>
        /// <param name="wall">The Revit Wall element</param>
        /// <param name="writer">The PribeDex.R2F.Writer.R2F class</param>
        private bool ProcessWall(Wall wall, Writer.R2F writer)
        {
            // Every failure is reported against the wall and returns false, so the caller does not
            // count the wall as exported.
            try
            {
                Slab slab = new Slab();
                //Retrieves the id of the analytical model
                slab.Id = wall.GetAnalyticalModelId().ToString();
                slab.Category = wall.Category.Name;
                slab.Type = wall.WallType.Name;
                //Retrieves the structural layers from the specific wall
                IList<CompoundStructureLayer> cslArray = null;
                // Any failure to read the compound structure is reported as a missing material
                // collection, not as the underlying exception.
                try
                {
                    cslArray = wall.WallType.GetCompoundStructure().GetLayers();
                }
                catch
                {
                    ReportManager.CreateErrorReport(wall, "No material collection"); return false;
                }
                // GetMaterial throws when no structural layer qualifies. The outer catch reports
                // its message, "No valid material found".
                slab.Material = GetMaterial(cslArray, wall.Document);
                // The bearing check runs after the material lookup, so a non-bearing wall with no
                // usable layers is reported for its material, not as non-bearing.
                if (wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT).AsInteger() == Keywords.NONE_BEARING)
                {
                    ReportManager.CreateErrorReport(wall, "None Bearing Wall"); return false;
                }
                slab.AnalyticalModel = GetAnalyticalModel(wall);
                writer.Slabs.Add(slab);
            }
            catch (System.Exception exc)
            {
                ReportManager.CreateErrorReport(wall, exc.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts the data from the given Floors and adds them in the PribeDex.R2F.Writer.R2F class.
        /// </summary>
        /// <param name="floor">The Revit Floor element</param>
        /// <param name="writer">The PribeDex.R2F.Writer.R2F class</param>
        private bool ProcessFloor(Floor floor, Writer.R2F writer)
        {
            try
            {
                Slab slab = new Slab();
                //Retrieves the id of the analytical model
                slab.Id = floor.GetAnalyticalModelId().ToString();
                slab.Category = floor.Category.Name;
                slab.Type = floor.FloorType.Name;
                //Retrieves the structural layers from the specific floor
                IList<CompoundStructureLayer> cslArray = null;
                // A floor type without a compound structure is reported and skipped before any
                // geometry is read.
                try
                {
                    cslArray = floor.FloorType.GetCompoundStructure().GetLayers();
                }
                catch
                {
                    ReportManager.CreateErrorReport(floor, "No material collection"); return false;
                }
                slab.Material = GetMaterial(cslArray, floor.Document);
                // GetAnalyticalModel throws on empty or unsortable curves, and the outer catch
                // reports that.
                slab.AnalyticalModel = GetAnalyticalModel(floor);
                writer.Slabs.Add(slab);
            }
            catch (System.Exception exc)
            {
                ReportManager.CreateErrorReport(floor, exc.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts the data from the given BoundaryConditions(Supports) and adds them in the PribeDex.R2F.Writer.R2F class
        /// </summary>
        /// <param name="boundaryCondition">the Revit BoundaryConditions element</param>
        /// <param name="writer">The PribeDex.R2F.Writer.R2F class</param>
        private bool ProcessBoundaryCondition(BoundaryConditions boundaryCondition, Writer.R2F writer)
        {
            try
            {
                Support support = new Support();
                support.Id = boundaryCondition.Id.ToString();
                support.Category = boundaryCondition.Category.Name;
                // The work plane value picks the geometry kind: 0 gives a point, 1 gives line
                // curves, and 2 gives the host surface contour. Any other value adds no geometry,
                // but the support is still written with its state.
                int boundaryConditionWorkPlane = boundaryCondition.get_Parameter(BuiltInParameter.BOUNDARY_WORK_PLANE).AsInteger();

                if (boundaryConditionWorkPlane == Keywords.TYPE_POINT)
                {
                    support.Type = "POINT";
                    // Revit coordinates are in feet and the file uses millimetres. For example, 1
                    // ft becomes 304.8 mm.
                    support.AnalyticalModel.Add(new Writer.Curve(new PribeDex.R2F.Writer.Point[] { new PribeDex.R2F.Writer.Point(UnitConverter.FeetToMillimeter(boundaryCondition.Point.X), UnitConverter.FeetToMillimeter(boundaryCondition.Point.Y), UnitConverter.FeetToMillimeter(boundaryCondition.Point.Z)) }));
                }
                else if (boundaryConditionWorkPlane == Keywords.TYPE_LINE)
                {
                    support.Type = "LINE";
                    Autodesk.Revit.DB.Curve curve = null;
                    // Every curve of a line support is converted in its stored order, with no
                    // sorting.
                    for (int j = 0; j < boundaryCondition.NumCurves; j++)
                    {
                        curve = boundaryCondition.get_Curve(j);
                        support.AnalyticalModel.AddRange(RevitGeometryConverter.ConvertCurve(ref curve));
                    }
                }
                else if (boundaryConditionWorkPlane == Keywords.TYPE_AREA)
                {
                    support.Type = "SURFACE";
                    Element hostElement = boundaryCondition.HostElement;
                    // Surface geometry is taken only from a Floor host. Any other host leaves the
                    // support with no geometry.
                    if (hostElement is Floor)
                    {
                        Floor floor = hostElement as Floor;
                        AnalyticalModel analyticalModel = floor.GetAnalyticalModel();
                        Autodesk.Revit.DB.Curve curve = null;
                        List<Autodesk.Revit.DB.Curve> sortedCurves = new List<Autodesk.Revit.DB.Curve>();
                        // The host floor's analytical curves are copied into a list so that
                        // SortCurves can reorder them in place.
                        foreach (Autodesk.Revit.DB.Curve item in analyticalModel.GetCurves(AnalyticalCurveType.ActiveCurves))
                        {
                            sortedCurves.Add(item);
                        }
                        // If the contour cannot be sorted, the support is skipped and returns
                        // false without an error report.
                        if (!Contour.SortCurves(ref sortedCurves, true))
                            return false;
                        foreach (Autodesk.Revit.DB.Curve sortedCurve in sortedCurves)
                        {
                            curve = sortedCurve;
                            support.AnalyticalModel.AddRange(RevitGeometryConverter.ConvertCurve(ref curve));
                        }
                    }
                }
                // The state is computed for every work plane kind, even when no geometry was
                // added.
                support.State = GetSupportState(boundaryCondition);
                writer.Supports.Add(support);
            }
            catch (System.Exception exc)
            {
                ReportManager.CreateErrorReport(boundaryCondition, exc.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts the data from the given Column and adds them in the PribeDex.R2F.Writer.R2F class.
        /// </summary>
        /// <param name="column">The Revit Column element</param>
        /// <param name="writer">The PribeDex.R2F.Writer.R2F class</param>
        private bool ProcessColumn(FamilyInstance column, Writer.R2F writer)
        {
            try
            {
                Section section = new Section();
                //Retrieves the id of the analytical model
                section.Id = column.GetAnalyticalModelId().ToString();            
                //Uses StructuralType for category since it is more general purpose, other types are also WallFoundation for concrete wall footings and Unknown for others
                section.Category = column.StructuralType.ToString();
                section.Type = column.Symbol.Family.Name + " " + column.Name;
                //get the material data and set the parameters to the R2F class
                if (!GetMaterial(column, out section.MATERIAL))
                {
                    // These settings flags decide how a column with no material is handled.
                    // Column[1] rejects it with an error, and Column[2] keeps it with a warning.
                    // If neither is set, the column is kept silently with the default material.
                    if (settings.Settings.Column[1])
                    { ReportManager.CreateErrorReport(column, "No valid material found"); return false; }                    
                    else if (settings.Settings.Column[2])
                    {ReportManager.CreateWarningReport(column, "No valid material found" + Environment.NewLine + "Material set to default \"N\\A\"");}
                }
                //all family instances 'facing orientation' is to camera, shown in the properties(elip)of the revit family file
                section.Orientation = new PribeDex.R2F.Writer.Point(column.FacingOrientation.X, column.FacingOrientation.Y, column.FacingOrientation.Z);
                //the first active curve of the analytical model is used as the axis of the column

                AnalyticalModel analyticalModel = column.GetAnalyticalModel();
                // Without an analytical model the column is reported and skipped, before any curve
                // is read.
                if (analyticalModel == null)
                { ReportManager.CreateErrorReport(column, "No valid analytical model found"); return false; }
                // Only the first active curve, and only the first converted segment of it, is used
                // as the column axis. Any further segments are dropped.
                Autodesk.Revit.DB.Curve axis = analyticalModel.GetCurves(AnalyticalCurveType.ActiveCurves)[0];
                section.AnalyticalModel = RevitGeometryConverter.ConvertCurve(ref axis)[0];
                //release data of the start and end of the column
                ListReleaseData(analyticalModel, out section.StartRelease, out section.EndRelease);
                //add the converted data to the R2F class
                writer.Sections.Add(section);
            }
            catch (System.Exception exc)
            {
                ReportManager.CreateErrorReport(column, exc.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts the data from the given Beam and adds them in the PribeDex.R2F.Writer.R2F class.
        /// </summary>
        /// <param name="beam">The Revit Beam element</param>
        /// <param name="writer">The PribeDex.R2F.Writer.R2F class</param>
        private bool ProcessBeam(FamilyInstance beam, Writer.R2F writer)
        {
            try
            {
                Section section = new Section();
                AnalyticalModel analyticalModel = beam.GetAnalyticalModel();
                // A beam without an analytical model is skipped silently. No report is created,
                // unlike for columns.
                if (analyticalModel == null)
                { 
                    return false; 
                }
                //Retrieves the id of the analytical model
                section.Id = beam.GetAnalyticalModelId().ToString();
                // Braces are exported under the Beam category, so the file never contains a Brace
                // section category.
                section.Category = beam.StructuralType == Autodesk.Revit.DB.Structure.StructuralType.Brace ? Autodesk.Revit.DB.Structure.StructuralType.Beam.ToString() : beam.StructuralType.ToString();
                section.Type = beam.Symbol.Family.Name + " " + beam.Name;

                //get the material data and set the parameters to the R2F class
                if (!GetMaterial(beam, out section.MATERIAL))
                {
                    // Beam[1] and Beam[2] mirror the column material flags: the first rejects with
                    // an error, and the second keeps the beam with a warning.
                    if (settings.Settings.Beam[1])
                    {
                        ReportManager.CreateErrorReport(beam, "No valid material found"); 
                        return false;
                    }
                    else if (settings.Settings.Beam[2])
                    {
                        ReportManager.CreateWarningReport(beam, "No valid material found" + 
                            Environment.NewLine + "Material set to default \"N\\A\"");
                    }
                }

                //the directional axis of the beams at the Revit
                double roatationRadian = beam.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE).AsDouble();
                double zCord = 1.0;
                double yCord = 0.0;
                Helper.RotatePoint2D(ref zCord, ref yCord, roatationRadian);
                section.Orientation = new PribeDex.R2F.Writer.Point(0, yCord, zCord);

                //the first active curve of the analytical model is used as the axis of the beam
                Autodesk.Revit.DB.Curve axis = analyticalModel.GetCurves(AnalyticalCurveType.ActiveCurves)[0];
                section.AnalyticalModel = RevitGeometryConverter.ConvertCurve(ref axis)[0];

                //release data of the start and end of the beam
                ListReleaseData(analyticalModel, out section.StartRelease, out section.EndRelease);
                //Read the eccentricity
                BeamEccentricity placement = (BeamEccentricity)beam.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ANALYTICAL_ALIGNMENT_STYLE).AsInteger();
                if (BeamEccentricity.Eccentric == placement)
                {
                    double eccentricity = UnitConverter.FeetToMillimeter(
                        beam.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_END0_ECCENTRICITY).AsDouble());
                }

                writer.Sections.Add(section);
            }
            catch (System.Exception exc)
            {
                ReportManager.CreateErrorReport(beam, exc.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Extracts the data from the given ContinuousFooting and adds them in the PribeDex.R2F.Writer.R2F class.
        /// </summary>
        /// <param name="contiuousFooting">The Revit ContinuousFooting element</param>
        /// <param name="writer">The PribeDex.R2F.Writer.R2F class</param>
        private bool ProcessStructuralFoundation(ContFooting contiuousFooting, Writer.R2F writer)
        {
            try
            {
                // Footings whose analytical model parameter equals 6 are reported as not for
                // analysis and are never written.
                if (Keywords.NOT_FOR_ANALYSIS == contiuousFooting.get_Parameter(BuiltInParameter.STRUCTURAL_ANALYTICAL_MODEL).AsInteger())
                {
                    ReportManager.CreateErrorReport(contiuousFooting, "Not for Analyis"); return false;
                }
                Slab slab = new Slab();
                //Retrieves the id of the element
                slab.Id = contiuousFooting.Id.ToString();
                slab.Category = contiuousFooting.Category.Name;
                slab.Type = contiuousFooting.FootingType.Name;
                //Retrieves the material
                if (!GetMaterial(contiuousFooting, out slab.Material)) { return false; }
                CreateAndGetAnalyticalModel(contiuousFooting, out slab.AnalyticalModel);
                // An empty contour means no horizontal face was found, so the footing is reported
                // and skipped.
                if (slab.AnalyticalModel.Count == 0) 
                { 
                    ReportManager.CreateErrorReport(contiuousFooting, "Failed in retrieving analytical model");
                    return false;
                }
                writer.Slabs.Add(slab);
            }
            catch (System.Exception exc)
            {
                ReportManager.CreateErrorReport(contiuousFooting, exc.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Extracts the data from the given IsolatedFooting and adds them in the PribeDex.R2F.Writer.R2F class.
        /// </summary>
        /// <param name="isolatedFooting">The Revit IsolatedFooting element</param>
        /// <param name="writer">The PribeDex.R2F.Writer.R2F class</param>
        private bool ProcessStructuralFoundation(FamilyInstance isolatedFooting, Writer.R2F writer)
        {
            try
            {
                if (Keywords.NOT_FOR_ANALYSIS == isolatedFooting.get_Parameter(BuiltInParameter.STRUCTURAL_ANALYTICAL_MODEL).AsInteger())
                {
                    ReportManager.CreateErrorReport(isolatedFooting, "Not for Analyis"); return false;
                }
                Slab slab = new Slab();
                // Retrieves the id of the element
                slab.Id = isolatedFooting.Id.ToString();
                // The category is fixed text rather than the Revit category name, so all isolated
                // footings share it.
                slab.Category = "Structural Foundations";
                slab.Type = isolatedFooting.Name;
                // Retrieves the material
                if (!GetMaterial(isolatedFooting, out slab.Material))
                {
                    ReportManager.CreateWarningReport(isolatedFooting, "No valid material found" + 
                        Environment.NewLine + "Material set to default \"N\\A\"");                    
                }
                // Retrieves the thickness
                slab.Material.Thickness = UnitConverter.FeetToMillimeter(isolatedFooting.Symbol.get_Parameter("Thickness").AsDouble());
                CreateAndGetAnalyticalModel(isolatedFooting, out slab.AnalyticalModel);
                // An empty contour skips the footing without a report.
                if (slab.AnalyticalModel.Count == 0) { return false; }
                writer.Slabs.Add(slab);
            }
            catch (System.Exception exc)
            {
                ReportManager.CreateErrorReport(isolatedFooting, exc.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Retrieves the material for the given element     
        /// </summary>
        /// <param name="cslArray">The Compound Structural Layer element</param>
        /// <param name="document">Revit document</param>
        /// <returns>The PribeDex.R2F.Writer.Material class</returns>
        private Writer.Material GetMaterial(IList<CompoundStructureLayer> cslArray, Document document)
        {
            Writer.Material material = new Writer.Material();
            // The first layer that is structural, has a positive width and has a material wins.
            // Later layers are ignored, so only one layer's thickness is exported.
            foreach (var csl in cslArray)
            {
                // only the structural layers are needed: Structure or 200=StructuralDeck
                if (MaterialFunctionAssignment.Structure == csl.Function || ((int)MaterialFunctionAssignment.Structure * 200) == ((int)csl.Function))
                {
                    if (0.0 < csl.Width && csl.MaterialId != null)
                    {
                        Autodesk.Revit.DB.Element mat = document.get_Element(csl.MaterialId);
                        material.Type = mat.get_Parameter(BuiltInParameter.MATERIAL_ASSET_CLASS).AsInteger();
                        material.MaterialName = mat.Name;
                        // For example, a layer width of 0.656 ft becomes about 200 mm.
                        material.Thickness = UnitConverter.FeetToMillimeter(csl.Width);
                        return material;
                    }
                }
            }
            // Throwing here, rather than returning null, sends the message to the caller's catch
            // and error report.
            throw new System.Exception("No valid material found");                   
        }

        /// <summary>
        /// Retrieves the material for the given Family Instance     
        /// </summary>
        /// <param name="fi">Revit family instance</param>
        /// <param name="material">r2f material</param>
        /// <returns>true if succeded; otherwise false</returns>
        public bool GetMaterial(FamilyInstance fi, out Writer.Material material)
        {
            material = new Writer.Material();
            Parameter matParam = null;
            // Only the first parameter of material type is used. If an instance has several, the
            // earlier one in the parameter order wins.
            foreach (Parameter param in fi.Parameters)
            {
                //All instance family parameters are checked because different elements have different structural material parameter names and types
                if (param.Definition.ParameterType == ParameterType.Material)
                {
                    matParam = param;
                    break;
                }
            }

            if (matParam != null)
            {
                ElementId matId = matParam.AsElementId();
                //If the element has material ID -1, the element has the material already assigned in family category
                if (-1 == matId.IntegerValue)
                {
                    // When the category also has no material, the method falls through and returns
                    // false. The returned object then keeps its default values.
                    if (fi.Category != null && fi.Category.Material != null)
                    {
                        Autodesk.Revit.DB.Material mat = fi.Category.Material;
                        material.Type = mat.get_Parameter(BuiltInParameter.MATERIAL_ASSET_CLASS).AsInteger();
                        material.MaterialName = mat.Name;
                        return true;
                    }
                }//The element has the assigned material
                else
                {
                    // A valid id is expected to point to a Material. Any other element makes the
                    // cast null and the next line throws to the caller.
                    Autodesk.Revit.DB.Material mat = fi.Document.get_Element(matId) as Autodesk.Revit.DB.Material;
                    material.Type = mat.get_Parameter(BuiltInParameter.MATERIAL_ASSET_CLASS).AsInteger();
                    material.MaterialName = mat.Name;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Retrieves the structural material for the given Continuous Footing 
        ///     1. Retrieves the Id of the structural material
        ///     2. Retrieves the material element
        ///     3. Retrieves the type and the name of the material
        ///     4. Retrieves the thickness
        /// </summary>
        /// <param name="cf">The Revit Element</param>
        /// <returns>true if succeded; otherwise false</returns>
        public bool GetMaterial(ContFooting cf, out Writer.Material R2FMaterial)
        {
            R2FMaterial = new Writer.Material();
            Parameter param = null;                        
            // The material and thickness are read from the footing type, not from the instance.
            Autodesk.Revit.DB.Element eType = this.revitApp.ActiveUIDocument.Document.get_Element(cf.GetTypeId());
            //ContinuousFooting is different from others parameter identity 
            param = eType.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
            // If the type has no structural material parameter, the method returns true with a
            // default material and no thickness.
            if (param != null)
            {
                try//It throws InvalidOperationException if ElementID is not valid                   
                {
                    ElementId id = param.AsElementId();
                    // 1. Retrieves the Id of the structural material
                    if (id.IntegerValue >= 0)
                    {
                        // 2. Retrieves the material element                   
                        Autodesk.Revit.DB.Element mat = revitApp.ActiveUIDocument.Document.get_Element(id);
                        // 3. Retrieves the type and the name of the material
                        Autodesk.Revit.DB.Material material = null;
                        if ((material = mat as Autodesk.Revit.DB.Material) != null)
                        {
                            R2FMaterial.Type = material.get_Parameter(BuiltInParameter.MATERIAL_ASSET_CLASS).AsInteger();
                            R2FMaterial.MaterialName = material.Name;
                        }
                    }
                    
                    // 4. Retrieves the thickness
                    param = eType.get_Parameter(BuiltInParameter.STRUCTURAL_FOUNDATION_THICKNESS);
                    // This converts to millimetres. For example, 1 ft becomes 304.8 mm.
                    R2FMaterial.Thickness = UnitConverter.FeetToMillimeter(param.AsDouble());
                }
                catch
                {
                    ReportManager.CreateErrorReport(cf, "No valid material found");
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Retrieves the State (Released) of the boundary condition
        /// </summary>
        /// <param name="bc">The Revit boundary condition</param>
        /// <returns>The boundary conditions for the support</returns>
        private SupportState GetSupportState(BoundaryConditions bc)
        {
            // Each array is indexed X, Y, Z.
            int[] rotationTypes = { 0, 0, 0 };
            int[] translationTypes = { 0, 0, 0 };
            double[] releaseSupportsValue = { 0, 0, 0 };
            double[] modulusSupportsValue = { 0, 0, 0 };

            //Supports type for the translation
            translationTypes[0] = bc.get_Parameter(BuiltInParameter.BOUNDARY_X_DIRECTION).AsInteger();
            translationTypes[1] = bc.get_Parameter(BuiltInParameter.BOUNDARY_Y_DIRECTION).AsInteger();
            translationTypes[2] = bc.get_Parameter(BuiltInParameter.BOUNDARY_Z_DIRECTION).AsInteger();
            //Supports type for the rotation
            rotationTypes[0] = bc.get_Parameter(BuiltInParameter.BOUNDARY_XX_DIRECTION).AsInteger();
            rotationTypes[1] = bc.get_Parameter(BuiltInParameter.BOUNDARY_YY_DIRECTION).AsInteger();
            rotationTypes[2] = bc.get_Parameter(BuiltInParameter.BOUNDARY_ZZ_DIRECTION).AsInteger();

            // Translation codes map as follows: 0 fixed gives 1.1e+20, 1 free gives 0, and 2
            // spring gives the spring value. Unknown codes leave 0, which is the same as free.
            for (int index = 0; index < 3; index++)
            {
                switch (translationTypes[index])
                {
                    //Fixed conditions                    
                    case Keywords.RIGID:
                        releaseSupportsValue[index] = Keywords.COMPONENT_RIGID;
                        break;

                    //Free conditions
                    case Keywords.FREE:
                        releaseSupportsValue[index] = Keywords.COMPONENT_FREE;
                        break;

                    //Spring conditions
                    case Keywords.SPRING:
                        {
                            // Spring stiffness is scaled by 0.001. For example, a stored 5000
                            // becomes 5.
                            double value = 0.001;
                            if (index == 0)
                            {
                                releaseSupportsValue[index] = bc.get_Parameter(BuiltInParameter.BOUNDARY_X_SPRING).AsDouble();
                                releaseSupportsValue[index] *= value;
                            }
                            else if (1 == index)
                            {
                                releaseSupportsValue[index] = bc.get_Parameter(BuiltInParameter.BOUNDARY_Y_SPRING).AsDouble();
                                releaseSupportsValue[index] *= value;
                            }
                            else if (2 == index)
                            {
                                releaseSupportsValue[index] = bc.get_Parameter(BuiltInParameter.BOUNDARY_Z_SPRING).AsDouble();
                                releaseSupportsValue[index] *= value;
                            }
                        } break;

                    default: break;
                }
            }

            //Rotation release types processing
            for (int index = 0; index < 3; index++)
            {
                //Fixed conditions
                if (rotationTypes[index] == Keywords.RIGID)
                {
                    modulusSupportsValue[index] = Keywords.COMPONENT_RIGID;
                }
                //Free conditions
                else if (Keywords.FREE == rotationTypes[index])
                {
                    modulusSupportsValue[index] = Keywords.COMPONENT_FREE;
                }
                //Spring conditions
                else if (Keywords.SPRING == rotationTypes[index])
                {
                    if (index == 0)
                    {
                        double value = bc.get_Parameter(BuiltInParameter.BOUNDARY_ROTATIONAL_X_SPRING).AsDouble();
                        modulusSupportsValue[index] = UnitConverter.ConvertSpringModulus(value);
                    }
                    else if (1 == index)
                    {
                        double value = bc.get_Parameter(BuiltInParameter.BOUNDARY_ROTATIONAL_Y_SPRING).AsDouble();
                        modulusSupportsValue[index] = UnitConverter.ConvertSpringModulus(value);
                    }
                    else if (2 == index)
                    {
                        double value = bc.get_Parameter(BuiltInParameter.BOUNDARY_ROTATIONAL_Z_SPRING).AsDouble();
                        modulusSupportsValue[index] = UnitConverter.ConvertSpringModulus(value);
                    }
                }
            }

            // The first point carries translations and the second carries rotations, in X, Y, Z
            // order.
            return new SupportState(new PribeDex.R2F.Writer.Point(releaseSupportsValue), new PribeDex.R2F.Writer.Point(modulusSupportsValue));
        }
        
        /// <summary>
        /// Retrieves the analytical model 
        /// </summary>
        /// <param name="floorOrWall">The Revit element</param>
        /// <returns>r2f analytical model</returns>
        private List<Writer.Curve> GetAnalyticalModel(Element floorOrWall)
        {
            AnalyticalModel am = floorOrWall.GetAnalyticalModel();
            // Only active curves are used. An empty set throws before any sorting.
            List<Autodesk.Revit.DB.Curve> activeCurves = am.GetCurves(AnalyticalCurveType.ActiveCurves).ToList();
            if (activeCurves.Count == 0)
            { throw new System.Exception("No valid analytical model found"); }
            // The second argument tells SortCurves whether the element is a floor. A wall contour
            // is sorted with it set to false.
            if (!Contour.SortCurves(ref activeCurves, floorOrWall is Floor))
            {throw new System.Exception("Failed in retrieving analytical model");}

            //add the converted data to the R2F class
            List<PribeDex.R2F.Writer.Curve> curves = new List<PribeDex.R2F.Writer.Curve>();            
            foreach (Autodesk.Revit.DB.Curve activeCurve in activeCurves)
            {
                Autodesk.Revit.DB.Curve curve = activeCurve;
                curves.AddRange(RevitGeometryConverter.ConvertCurve(ref curve));
            }
            // Conversion may yield no segments even from non-empty input, so the result is checked
            // again.
            if (curves.Count == 0)
            { throw new System.Exception("No valid analytical model found"); }
            return curves;
        }

        /// <summary>
        /// Retrieves the analytical model in the desired format
        /// </summary>
        /// <param name="continuousFooting">The Revit Fondation element</param>
        /// <param name="analyticalModel">r2f analytical model</param>
        private void CreateAndGetAnalyticalModel(ContFooting continuousFooting, out List<PribeDex.R2F.Writer.Curve> analyticalModel)
        {
            analyticalModel = new List<PribeDex.R2F.Writer.Curve>();
            // Default geometry options are used. Only the first solid is examined, and within it
            // only the first face found.
            GeometryElement geometryElement = continuousFooting.get_Geometry(new Options());
            foreach (GeometryObject geomObj in geometryElement.Objects)
            {
                if (geomObj is Solid)
                {
                    Solid solid = geomObj as Solid;
                    foreach (Face face in solid.Faces)
                    {
                        // |Normal.Z| >= 1 only matches faces that are exactly horizontal, top or
                        // bottom. Any sloped or curved face is skipped.
                        PlanarFace pFace = face as PlanarFace;
                        if (null != pFace && Math.Abs(pFace.Normal.Z) >= 1)
                        {
                            Mesh m = pFace.Triangulate();

                            // Every vertex is flattened to the Z of the first analytical curve's
                            // start point, so the contour lies at the analytical altitude rather
                            // than at the face height.
                            double footingAltitude = continuousFooting.GetAnalyticalModel().GetCurves(AnalyticalCurveType.ActiveCurves)[0].get_EndPoint(0).Z;
                            // Consecutive triangulated vertices are chained into segments, and the
                            // last vertex is then joined back to the first. For example, vertices
                            // A, B, C, D give AB, BC, CD and DA.
                            for (int i = 1; i < m.Vertices.Count; i++)
                            {
                                Autodesk.Revit.DB.XYZ vertex = m.Vertices[i - 1];
                                XYZ tempP1 = new XYZ(vertex.X, vertex.Y, footingAltitude);
                                vertex = m.Vertices[i];
                                XYZ tempP2 = new XYZ(vertex.X, vertex.Y, footingAltitude);
                                analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(tempP1), RevitGeometryConverter.FeetToMmPoint(tempP2) }));
                            }
                            Autodesk.Revit.DB.XYZ temp = m.Vertices[m.Vertices.Count - 1];
                            Autodesk.Revit.DB.XYZ p1 = new XYZ(temp.X, temp.Y, footingAltitude);
                            temp = m.Vertices[0];
                            Autodesk.Revit.DB.XYZ p2 = new XYZ(temp.X, temp.Y, footingAltitude);
                            analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(p1), RevitGeometryConverter.FeetToMmPoint(p2) }));
                            break;
                        }
                    }
                    break;
                }
            }            
        }

        /// <summary>
        /// Retrieves the analytical model in the desired format
        /// </summary>
        /// <param name="isolatedFooting">The Revit Fondation element</param>
        /// <param name="analyticalModel">r2f analytical model</param>
        private void CreateAndGetAnalyticalModel(FamilyInstance isolatedFooting, out List<PribeDex.R2F.Writer.Curve> analyticalModel)
        {
            analyticalModel = new List<PribeDex.R2F.Writer.Curve>();
            
            try
            {    
                // The rectangle is built from the type's width and height parameters, centred on
                // the analytical point and turned by the location rotation. If any of these
                // parameters is missing, the catch block falls back to the solid geometry.
                double footingLength = isolatedFooting.Symbol.get_Parameter(BuiltInParameter.STRUCTURAL_FOUNDATION_HEIGHT).AsDouble();
                double footingWidth = isolatedFooting.Symbol.get_Parameter(BuiltInParameter.STRUCTURAL_FOUNDATION_WIDTH).AsDouble();
                double angle = (isolatedFooting.Location as Autodesk.Revit.DB.LocationPoint).Rotation;
                XYZ point = isolatedFooting.GetAnalyticalModel().GetPoint();
                              
                //1. corner
                double x = -footingWidth / 2.0, y = -footingLength / 2.0;
                Helper.RotatePoint2D(ref x, ref y, angle);
                XYZ p1 = new XYZ(x, y, 0);
                // The offset is added after rotation, so the footing turns about its own centre. Z
                // comes only from the analytical point.
                p1 += point;
                //2. corner
                x = -footingWidth / 2.0; y = +footingLength / 2.0;
                Helper.RotatePoint2D(ref x, ref y, angle);
                XYZ p2 = new XYZ(x, y, 0);
                p2 += point;
                //3. corner
                x = +footingWidth / 2.0; y = +footingLength / 2.0;
                Helper.RotatePoint2D(ref x, ref y, angle);
                XYZ p3 = new XYZ(x, y, 0);
                p3 += point;
                //4. corner
                x = +footingWidth / 2.0; y = -footingLength / 2.0;
                Helper.RotatePoint2D(ref x, ref y, angle);
                XYZ p4 = new XYZ(x, y, 0);
                p4 += point;                

                // The four edges run p1 to p2, p2 to p3, p3 to p4 and p4 to p1, which gives a
                // closed loop.
                analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(p1), RevitGeometryConverter.FeetToMmPoint(p2) }));
                analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(p2), RevitGeometryConverter.FeetToMmPoint(p3) }));
                analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(p3), RevitGeometryConverter.FeetToMmPoint(p4) }));
                analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(p4), RevitGeometryConverter.FeetToMmPoint(p1) }));
            }
            catch
            {
                // The fallback reads the family symbol geometry, which is in local coordinates.
                // Each vertex is therefore rotated and then shifted by the analytical point.
                GeometryElement geometryElement = isolatedFooting.get_Geometry(new Options());
                GeometryInstance geomObjInstance = null;
                foreach (GeometryObject geomObj in geometryElement.Objects)
                {
                    if (geomObj is GeometryInstance)
                    {
                        geomObjInstance = geomObj as GeometryInstance;
                        break;
                    }
                }
                // Only the first geometry instance is used. Within it, only the first solid and
                // its first horizontal face are read.
                foreach (GeometryObject geomObj in geomObjInstance.SymbolGeometry.Objects)
                {
                    if (geomObj is Solid)
                    {
                        Solid solid = geomObj as Solid;
                        foreach (Face face in solid.Faces)
                        {
                            PlanarFace pFace = face as PlanarFace;
                            if (null != pFace && Math.Abs(pFace.Normal.Z) >= 1)
                            {
                                Mesh m = pFace.Triangulate();                                
                                double angle = (isolatedFooting.Location as Autodesk.Revit.DB.LocationPoint).Rotation;
                                XYZ point = isolatedFooting.GetAnalyticalModel().GetPoint();

                                // As with continuous footings, vertex Z is replaced by 0 before
                                // the analytical point is added, so the contour lies at the
                                // analytical point's height.
                                double x = 0, y = 0;
                                for (int i = 1; i < m.Vertices.Count; i++)
                                {
                                    Autodesk.Revit.DB.XYZ vertex = m.Vertices[i - 1];
                                    x = vertex.X; y = vertex.Y;
                                    Helper.RotatePoint2D(ref x, ref y, angle);
                                    XYZ tempP1 = new XYZ(x, y, 0);

                                    vertex = m.Vertices[i];
                                    x = vertex.X; y = vertex.Y;
                                    Helper.RotatePoint2D(ref x, ref y, angle);
                                    XYZ tempP2 = new XYZ(x, y, 0);

                                    tempP1 += point; tempP2 += point;
                                    analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(tempP1),
                                        RevitGeometryConverter.FeetToMmPoint(tempP2) }));
                                }
                                // This closing segment joins the last vertex back to the first, as
                                // in the continuous footing contour.
                                Autodesk.Revit.DB.XYZ temp = m.Vertices[m.Vertices.Count - 1];
                                x = temp.X; y = temp.Y;
                                Helper.RotatePoint2D(ref x, ref y, angle);
                                XYZ p1 = new XYZ(x, y, 0);
                                temp = m.Vertices[0];
                                x = temp.X; y = temp.Y;
                                Helper.RotatePoint2D(ref x, ref y, angle);
                                XYZ p2 = new XYZ(x, y, 0);
                                p1 += point; p2 += point;
                                analyticalModel.Add(new PribeDex.R2F.Writer.Curve(new PribeDex.R2F.Writer.Point[] { RevitGeometryConverter.FeetToMmPoint(p1),
                                    RevitGeometryConverter.FeetToMmPoint(p2) }));
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            return;
        }
        
        /// <summary>
        /// Retrieves the release data of the FamilyInstance based on the StructuralType(Beam or Column)
        /// </summary>
        /// <param name="analyticalModel">The analytical model of the element</param>
        /// <param name="StartRelease">Release at the start</param>
        /// <param name="EndRelease">Release at the end</param>
        public static void ListReleaseData(AnalyticalModel analyticalModel, out SupportState StartRelease, out SupportState EndRelease)
        {
            // The release data is chosen by the analytical model's own category. Columns read the
            // column release parameters, and beams (structural framing) the beam ones.
            BuiltInCategory cat = (BuiltInCategory)analyticalModel.Category.Id.IntegerValue;
            if (BuiltInCategory.OST_Columns == cat || BuiltInCategory.OST_StructuralColumns == cat)
            {
                int RXstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_X).AsInteger();
                int RYstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_RY).AsInteger();
                int RZstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_Z).AsInteger();
                int MXstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_RX).AsInteger();
                int MYstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_MY).AsInteger();
                int MZstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_MZ).AsInteger();
                // Each SupportState holds translations first and rotations second, with raw
                // integer codes passed unconverted.
                StartRelease = new SupportState(new PribeDex.R2F.Writer.Point(RXstart, RYstart, RZstart), new PribeDex.R2F.Writer.Point(MXstart, MYstart, MZstart));

                int RXend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_X_END).AsInteger();
                int RYend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_RY_END).AsInteger();
                int RZend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_Z_END).AsInteger();
                int MXend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_RX_END).AsInteger();
                int MYend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_MY_END).AsInteger();
                int MZend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_COLUMN_GEOMETRY_MZ_END).AsInteger();
                EndRelease = new SupportState(new PribeDex.R2F.Writer.Point(RXend, RYend, RZend), new PribeDex.R2F.Writer.Point(MXend, MYend, MZend));
                return;
            }
            else if (BuiltInCategory.OST_StructuralFraming == cat)
            {
                int RXstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_X).AsInteger();
                int RYstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_Y).AsInteger();
                int RZstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_Z).AsInteger();
                int MXstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_RX).AsInteger();
                int MYstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_MY).AsInteger();
                int MZstart = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_MZ).AsInteger();
                StartRelease = new SupportState(new PribeDex.R2F.Writer.Point(RXstart, RYstart, RZstart), new PribeDex.R2F.Writer.Point(MXstart, MYstart, MZstart));

                int RXend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_X_END).AsInteger();
                int RYend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_Y_END).AsInteger();
                int RZend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_Z_END).AsInteger();
                int MXend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_RX_END).AsInteger();
                int MYend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_MY_END).AsInteger();
                int MZend = analyticalModel.get_Parameter(BuiltInParameter.STRUCTURAL_BEAM_GEOMETRY_MZ_END).AsInteger();
                EndRelease = new SupportState(new PribeDex.R2F.Writer.Point(RXend, RYend, RZend), new PribeDex.R2F.Writer.Point(MXend, MYend, MZend));
                return;
            }
            // For any other category both ends get a default SupportState.
            StartRelease = new SupportState();
            EndRelease = new SupportState();            
        }
    }
}
