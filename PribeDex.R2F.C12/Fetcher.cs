/*
 * Collects the materials used by walls, floors and family instances in the active document, and
 * the profile names of structural columns and framing. The list overload wraps the ref overload.
 * That overload gathers family instances, walls and floors into one collector and, inside a
 * transaction, passes each wall or floor's compound layers, or each family instance, to one of the
 * two GetMaterial overloads. Each material is recorded once, as its structural asset integer
 * joined to its name. Each profile is recorded as family name plus instance name.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

namespace PribeDex.R2F.C12
{
    public class Fetcher
    {
        UIApplication app;
        public Fetcher(UIApplication app)
        { this.app = app; }
        /// <summary>
        /// Appends two lists to items, materials first and then profiles, after any lists items
        /// already holds.
        /// </summary>
        public void GetMaterialAndProfiles(List<List<string>> items)
        {
            if (null == items)
            {
                items = new List<List<string>>();
            }
            List<string> materials = new List<string>();
            List<string> profiles = new List<string>();
            GetMaterialAndProfiles(ref materials, ref profiles);
            items.Add(materials);
            items.Add(profiles);
        }
        /// <summary>
        /// With no application the lists are left untouched. Entries already in materials are kept
        /// and count toward the duplicate checks.
        /// </summary>
        public void GetMaterialAndProfiles(ref List<string> materials, ref List<string> profiles)
        {
            if (null == app)
            {
                return;
            }
            Autodesk.Revit.DB.Document document = app.ActiveUIDocument.Document;
            Autodesk.Revit.DB.Category categoryColumn = document.Settings.Categories.get_Item(Autodesk.Revit.DB.BuiltInCategory.OST_StructuralColumns);
            Autodesk.Revit.DB.Category categoryFraming = document.Settings.Categories.get_Item(Autodesk.Revit.DB.BuiltInCategory.OST_StructuralFraming);
            Autodesk.Revit.DB.FilteredElementCollector wallCollector = new Autodesk.Revit.DB.FilteredElementCollector(document);
            wallCollector.OfClass(typeof(Autodesk.Revit.DB.Wall));
            Autodesk.Revit.DB.FilteredElementCollector floorCollector = new Autodesk.Revit.DB.FilteredElementCollector(document);
            floorCollector.OfClass(typeof(Autodesk.Revit.DB.Floor));
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(document);
            collector.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));
            // The union lets one loop visit family instances, walls and floors in a single pass.
            collector.UnionWith(wallCollector);
            collector.UnionWith(floorCollector);
            // The whole loop runs between this transaction's Start and Commit.
            Autodesk.Revit.DB.Transaction transaction = new Autodesk.Revit.DB.Transaction(document, "Checking used materials");
            transaction.Start();
            foreach (Autodesk.Revit.DB.Element item in collector)
            {
                if (item is Wall)
                {
                    // Any exception, for instance from a wall type without a compound structure,
                    // is swallowed, so only this wall's materials are skipped.
                    try
                    {
                        var wall = item as Wall;
                        GetMaterial(wall.WallType.GetCompoundStructure().GetLayers(), wall.Document, ref materials);
                    }
                    catch
                    { }
                    continue;

                }
                if (item is Floor)
                {
                    // Same as for walls: a failure skips only this floor.
                    try
                    {
                        var floor = item as Floor;
                        GetMaterial(floor.FloorType.GetCompoundStructure().GetLayers(), floor.Document, ref materials);
                    }
                    catch
                    { }
                    continue;

                }
                if (item is FamilyInstance)
                {
                    var fi = item as FamilyInstance;
                    // Material and profile are read in separate try blocks, so a failure reading
                    // one still lets the other be recorded.
                    try
                    {
                        GetMaterial(fi, ref materials);
                    }
                    catch
                    { }
                    try
                    {
                        var categoryId = fi.Category.Id;
                        // Categories are compared by integer id. Profiles get no duplicate check,
                        // so two beams of the same type add the same string twice.
                        if (categoryColumn.Id.IntegerValue == categoryId.IntegerValue || categoryFraming.Id.IntegerValue == categoryId.IntegerValue)
                        {

                            // Example: an instance named 300x500 of family Beam gives "Beam
                            // 300x500".
                            profiles.Add(fi.Symbol.Family.Name + " " + fi.Name);
                        }
                    }
                    catch
                    { }
                }
            }
            transaction.Commit();
        }
        /// <summary>
        /// Each layer that has a material adds its key at most once, so several layers sharing one
        /// material add a single entry.
        /// </summary>
        void GetMaterial(IList<CompoundStructureLayer> cslArray, Document document, ref List<string> result)
        {
            foreach (var csl in cslArray)
            {
                // A layer without a material has the invalid id -1.
                if (-1 != csl.MaterialId.IntegerValue)
                {
                    Element e = document.GetElement(csl.MaterialId);
                    int id = e.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET).AsInteger();
                    string name = e.Name;
                    // Example: structural asset 7 and material Concrete give the key "7Concrete".
                    var temp = id + name;
                    // Find returns null when no equal string exists, so only new keys are added.
                    if (result.Find(x => x == temp) == null)
                        result.Add(temp);
                }
            }
        }
        /// <summary>
        /// Only the first parameter of material type is used. A value of -1 falls back to the
        /// category material, if there is one. As in the layer overload, entries already in result
        /// are skipped.
        /// </summary>
        void GetMaterial(FamilyInstance fi, ref List<string> result)
        {
            // These defaults remain only on paths that add nothing.
            int id = -1;
            string name = "";
            Parameter parameter = null;
            foreach (Parameter para in fi.Parameters)
            {
                // Parameters are scanned in the element's parameter order, and the first one of
                // material type is used.
                if (para.Definition.ParameterType == Autodesk.Revit.DB.ParameterType.Material)
                {
                    parameter = para;
                    break;
                }
            }
            // An instance with no material-type parameter adds no material.
            if (null != parameter)
            {
                var materialId = parameter.AsElementId();
                if (-1 == materialId.IntegerValue)
                {
                    // If the id is -1 and the category has no material, nothing is added.
                    if (null != fi.Category && null != fi.Category.Material)
                    {

                        var material = fi.Category.Material;
                        id = material.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET).AsInteger();
                        name = material.Name;
                        if (!result.Contains(id.ToString() + name))
                            result.Add(id.ToString() + name);
                        return;
                    }
                }
                else
                {
                    // A valid id is looked up in the document's materials collection.
                    var material = fi.Document.Settings.Materials[materialId];
                    id = material.get_Parameter(BuiltInParameter.STRUCTURAL_ASSET).AsInteger();
                    name = material.Name;
                    // Same key format as the layer overload, for example "7Concrete", checked here
                    // with Contains.
                    if (!result.Contains(id.ToString() + name))
                        result.Add(id.ToString() + name);
                }
            }
        }
    }
}
