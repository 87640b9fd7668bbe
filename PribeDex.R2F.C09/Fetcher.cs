/*
 * Collects material keys and profile names from the active Revit document for the caller. The
 * public list overload makes two fresh lists, fills them through the ref overload and appends them
 * to the given list, materials first, then profiles. The ref overload walks every element once.
 * Walls and floors give materials from the layers of their type's compound structure. Family
 * instances give a material from their first material parameter and, when they are in the
 * structural column or framing category, a profile name. Both material readers build the same
 * number-plus-name key and skip a key already in the list.
 */
using  System;
using System.Collections.Generic;
using System.Linq;
using  Autodesk.Revit;
using  Autodesk.Revit.Elements;
using  Autodesk.Revit.Geometry;

namespace  PribeDex.R2F.C09
{

    public class Fetcher
    {
        /// <summary>
        /// Host application; every lookup in this class goes through its active document.
        /// </summary>
        Autodesk.Revit.Application  app;

        public Fetcher( Autodesk.Revit.Application  app)
        {
            this.app = app;
        }

        public  void GetMaterialAndProfiles(  List<List<string>> items)
        {
            if (items == null) items = new List<List<string>>();

            List<string> materials = new  List<string>();
            List<string> profiles = new List<string>();
            // After this returns, the caller's list has two more entries: the materials list at
            // the earlier index and the profiles list after it.
            GetMaterialAndProfiles(ref  materials,   ref  profiles);

            items.Add(materials);
            items.Add(profiles);
        }


    public  void GetMaterialAndProfiles(ref    List<string> materials,   ref   List<string> profiles)
    {
        // Both category ids are read once here and then compared against each family instance's
        // category below to pick out profiles.
        Autodesk.Revit.Category categoryColumn = app.ActiveDocument.Settings.Categories[BuiltInCategory.OST_StructuralColumns]; 
        Autodesk.Revit.Category categoryFraming =   app.ActiveDocument.Settings.Categories[BuiltInCategory.OST_StructuralFraming];

        if (app == null) return;

        ElementIterator i = app.ActiveDocument.Elements;
        // Reset puts the iterator before the first element, so MoveNext starts the walk from the
        // beginning of the document's elements.
        i.Reset();

        while (i.MoveNext())
        {  // Get material from walls .
            if (i.Current is Wall)
            {
                // Each element's reading sits in its own try with an empty catch, so an element
                // whose type, structure or material can't be read adds nothing and the walk goes
                // on.
                try
                {
                    Wall w = (Wall)i.Current;
                    GetMaterial(w.WallType.CompoundStructure.Layers, ref  materials);
                }
                catch
                {    
                }
            }
            else if (i.Current is Floor)
            {      // Get material from floors  .
                try
                {
                    Floor f = (Floor)i.Current;
                    GetMaterial(f.FloorType.CompoundStructure.Layers, ref  materials);
                }
                catch 
                { 
                   
                }
            }
            else if (i.Current is FamilyInstance)
            {
                 FamilyInstance fi = (FamilyInstance)i.Current;
                try
                {
                     GetMaterial(fi, ref  materials);   // Get material from Columns  .
                }
                catch  
                {   
                }

                // Profiles are tried apart from the material, so a failed material lookup still
                // lets a column or framing instance add its profile.
                try
                {                // Get profiles .
                    ElementId id = fi.Category.Id;
                    if ( categoryColumn.Id.Equals(id) || categoryFraming.Id.Equals(id))
                    {
                        // Unlike materials, profiles are added with no duplicate check, so
                        // instances that share a family name and an instance name add the same
                        // string again.
                        profiles.Add(fi.Symbol.Family.Name + " " + fi.Name);
                    }
                }
                catch 
                {   
                }
            }
        }
    }

        // Reading material from walls, floors .
        void GetMaterial(  Autodesk.Revit.Structural.CompoundStructureLayerArray cslArray, ref  List<string> result)
        {
            int materialNum;
            string materialCode;

            foreach (Autodesk.Revit.Structural.CompoundStructureLayer csl in cslArray)
            {
                if (csl.Material != null)
                {
                    // For example, a structural material value of 2 and a material named Steel
                    // give the key 2Steel. Layers with no material are skipped.
                    materialNum = csl.Material.get_Parameter(Autodesk.Revit.Parameters.BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsInteger();
                    materialCode = csl.Material.Name;
                    string temp = materialNum.ToString() + materialCode;  // material must be unique.
                    // Find returns null when no entry equals the key, so only keys not yet in the
                    // list are appended.
                    if( result.Find( delegate( string x) { return x == temp; }) == null ) // if unique
                        result.Add( temp);
                }
            }
        }

        // Reading material from Columns .
        void GetMaterial(FamilyInstance fi, ref List<string> result)
        {
            int materialNum = -1;
            string materialCode = "";

            {
                Parameter paraMaterial = null;
                // Only the first parameter of material type is used. Later material parameters are
                // ignored, and an instance with none adds nothing.
                foreach (Parameter p in fi.Parameters)
                {
                    if (p.Definition.ParameterType == Autodesk.Revit.Parameters.ParameterType.Material)
                    {
                        paraMaterial = p;
                        break;
                    }
                }


                if (paraMaterial != null)
                {
                    ElementId elemId = paraMaterial.AsElementId();
                    // An id value of -1 takes the material from the instance's category if that
                    // category has one; otherwise nothing is added.
                    if ( -1 == elemId.Value)   // This is from Category
                    {
                        if (fi.Category != null && fi.Category.Material != null)
                        {
                            Material m = fi.Category.Material;
                            materialNum = m.get_Parameter(Autodesk.Revit.Parameters.BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsInteger();
                            materialCode = m.Name;
                            // As in the layer reader, a key already in the list is not added again.
                            if (!result.Contains(materialNum.ToString() + materialCode))
                                result.Add(materialNum.ToString() + materialCode);
                            return;
                        }
                    }
                    else
                    {
                        // Any other id is looked up among the document's materials by that id.
                        Material m = fi.Document.Settings.Materials[elemId];
                        materialNum = m.get_Parameter(Autodesk.Revit.Parameters.BuiltInParameter.STRUCTURAL_MATERIAL_PARAM).AsInteger();
                        materialCode = m.Name;
                        if (!result.Contains(materialNum.ToString() + materialCode))
                            result.Add(materialNum.ToString() + materialCode);
                    }
                }
            }
        }
    }
}
