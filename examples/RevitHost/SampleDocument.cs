/*
 * Builds one Document for a host to run commands against, and places its elements through a few
 * helper methods. Create makes two materials first, because the walls, floor, beam, column and
 * footings take them as layers or parameters. It then adds the elements in a fixed sequence. Each
 * helper sets the element's category from the document's settings, inserts its parameters and
 * analytical model, and adds it to the document. Rectangle turns three corners into a closed
 * four-line outline for the wall and floor models.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.Elements;
using Autodesk.Revit.Geometry;
using Autodesk.Revit.Parameters;
using Autodesk.Revit.Structural;
using Autodesk.Revit.Structural.Enums;

using Element = Autodesk.Revit.Element;

namespace RevitHost
{
    /// <summary>
    /// A small structural model, as an open Revit project would hold it (lengths in feet): two
    /// walls, a floor, a beam, a column, a point and a line support, an isolated and a continuous
    /// footing.
    /// </summary>
    public static class SampleDocument
    {
        public static Document Create()
        {
            Document document = new Document("Sample.rvt");
            // The category and type numbers are stored as integer parameters as given: the
            // concrete gets 1 and 1, the steel 2 and 5.
            Material concrete = AddMaterial(document, "Concrete C30/37", 1, 1);
            Material steel = AddMaterial(document, "Steel S355", 2, 5);
            // The columns category gets concrete here, because AddColumn's id of -1 refers to the
            // category's material.
            document.Settings.Categories[BuiltInCategory.OST_StructuralColumns].Material = concrete;

            CompoundStructure wallStructure = new CompoundStructure();
            // The finish layer has no material and is 0.05 thick; with the 0.6 concrete layer
            // below, the wall type is 0.65 thick in all.
            wallStructure.Layers.Append(new CompoundStructureLayer(CompoundStructureLayerFunction.Finish, 0.05, null));
            wallStructure.Layers.Append(new CompoundStructureLayer(CompoundStructureLayerFunction.Structure, 0.6, concrete));
            WallType wallType = new WallType("Generic - 200mm", wallStructure);
            document.Add(wallType);
            // The first wall is bearing and spans x 0 to 10. The second is non-bearing and spans x
            // 20 to 30. Both lie in the plane y = 0.
            AddWall(document, wallType, true, 0);
            AddWall(document, wallType, false, 20);

            CompoundStructure floorStructure = new CompoundStructure();
            // The layer function is the raw number 200 cast to the enum, not a named member.
            floorStructure.Layers.Append(new CompoundStructureLayer((CompoundStructureLayerFunction)200, 0.8, concrete));
            FloorType floorType = new FloorType("Generic 250mm", floorStructure);
            document.Add(floorType);
            Floor floor = new Floor(floorType);
            floor.Category = document.Settings.Categories[BuiltInCategory.OST_Floors];
            // Traced through Rectangle: a (0,0,10), b (20,0,10) and c (20,10,10) give d = a + c -
            // b = (0,10,10), a 20 by 10 outline at height 10.
            floor.AnalyticalModel = new AnalyticalModelFloor(Rectangle(new XYZ(0, 0, 10), new XYZ(20, 0, 10), new XYZ(20, 10, 10)));
            document.Add(floor);

            AddBeam(document, steel, 0);
            // The id -1 takes the category material set above, so this column ends up with
            // concrete.
            AddColumn(document, new ElementId(-1));

            // The Z codes are inserted before AddSupport runs: its loop finds DISPLACEMENT_Z
            // already present and keeps the code 2 and the value 5.0.
            BoundaryConditions point = new BoundaryConditions(new XYZ(0, 0, 0), null, null);
            point.Parameters.Insert(new Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISPLACEMENT_Z, 2));
            point.Parameters.Insert(new Parameter(BuiltInParameter.BOUNDARY_CONDITONS_DISP_VAL_Z, 5.0));
            AddSupport(document, point, 0);
            CurveArray lineCurves = new CurveArray();
            lineCurves.Append(new Line(new XYZ(0, 0, 0), new XYZ(10, 0, 0)));
            // This line support runs along x from 0 to 10 with kind 1 and receives all of
            // AddSupport's default codes.
            AddSupport(document, new BoundaryConditions(null, lineCurves, null), 1);

            AddIsolatedFooting(document, concrete);
            AddContinuousFooting(document, concrete);
            return document;
        }

        public static Material AddMaterial(Document document, string name, int category, int type)
        {
            Material material = new Material(name);
            // Both values are inserted before document.Add, so the material enters the document
            // with them.
            material.Parameters.Insert(new Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, category));
            material.Parameters.Insert(new Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE, type));
            document.Add(material);
            return material;
        }

        /// <summary>
        /// A wall 10 long and 10 high, starting at x.
        /// </summary>
        public static Wall AddWall(Document document, WallType wallType, bool bearing, double x)
        {
            Wall wall = new Wall(wallType);
            wall.Category = document.Settings.Categories[BuiltInCategory.OST_Walls];
            // The flag is stored as 1 for a bearing wall and 0 otherwise.
            wall.Parameters.Insert(new Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT, bearing ? 1 : 0));
            // For x = 0 the corners are (0,0,0), (10,0,0), (10,0,10) and, from Rectangle,
            // (0,0,10): a vertical 10 by 10 square in the plane y = 0.
            wall.AnalyticalModel = new AnalyticalModelWall(Rectangle(new XYZ(x, 0, 0), new XYZ(x + 10, 0, 0), new XYZ(x + 10, 0, 10)));
            document.Add(wall);
            return wall;
        }

        /// <summary>
        /// A beam from (0, 0, 10) to (10, 0, 10), turned by rotation radians about its axis.
        /// </summary>
        public static FamilyInstance AddBeam(Document document, Material material, double rotation)
        {
            FamilyInstance beam = AddFamilyInstance(document, "W-Wide Flange", "W12X26", StructuralType.Beam, BuiltInCategory.OST_StructuralFraming);
            // The material goes in as a named parameter that holds the material's Id, not the
            // Material object itself.
            beam.Parameters.Insert(new Parameter("Structural Material", ParameterType.Material, material.Id));
            beam.Parameters.Insert(new Parameter(BuiltInParameter.STRUCTURAL_ROTATION, rotation));
            beam.Parameters.Insert(new Parameter(BuiltInParameter.BOUNDING_BOX_ALIGNMENT_USER_INPUT, 1));
            beam.Parameters.Insert(new Parameter(BuiltInParameter.HORIZONTAL_ALIGNMENT, 0.0));
            beam.AnalyticalModel = new AnalyticalModelFrame(new Line(new XYZ(0, 0, 10), new XYZ(10, 0, 10)));
            // All six truss end-release codes are set to 1.
            foreach (BuiltInParameter release in new BuiltInParameter[] { BuiltInParameter.START_END_RELEASE_TRUSS_X,
                BuiltInParameter.START_END_RELEASE_TRUSS_Y, BuiltInParameter.START_END_RELEASE_TRUSS_Z,
                BuiltInParameter.START_END_RELEASE_TRUSS_ROT_X, BuiltInParameter.START_END_RELEASE_TRUSS_ROT_Y,
                BuiltInParameter.START_END_RELEASE_TRUSS_ROT_Z })
            {
                beam.Parameters.Insert(new Parameter(release, 1));
            }
            return beam;
        }

        /// <summary>
        /// A column from (0, 0, 0) to (0, 0, 10) with the material of that id: -1 is the
        /// category's material, and a null id gives the column no material parameter.
        /// </summary>
        public static FamilyInstance AddColumn(Document document, ElementId? material)
        {
            FamilyInstance column = AddFamilyInstance(document, "Concrete-Rectangular-Column", "300 x 300mm", StructuralType.Column, BuiltInCategory.OST_StructuralColumns);
            // The id's value is stored unchanged; only a null id skips the parameter.
            if (null != material)
                column.Parameters.Insert(new Parameter("Material", ParameterType.Material, material.Value));
            column.AnalyticalModel = new AnalyticalModelFrame(new Line(new XYZ(0, 0, 0), new XYZ(0, 0, 10)));
            // All ten rigid end-release codes, horizontal and vertical, are set to 0.
            foreach (BuiltInParameter release in new BuiltInParameter[] { BuiltInParameter.START_END_RELEASE_HOR_RIGID_X,
                BuiltInParameter.START_END_RELEASE_HOR_RIGID_Y, BuiltInParameter.START_END_RELEASE_HOR_RIGID_ROT_X,
                BuiltInParameter.START_END_RELEASE_HOR_RIGID_ROT_Y, BuiltInParameter.START_END_RELEASE_VER_RIGID_X,
                BuiltInParameter.START_END_RELEASE_VER_RIGID_Y, BuiltInParameter.START_END_RELEASE_VER_RIGID_Z,
                BuiltInParameter.START_END_RELEASE_VER_RIGID_ROT_X, BuiltInParameter.START_END_RELEASE_VER_RIGID_ROT_Y,
                BuiltInParameter.START_END_RELEASE_VER_RIGID_ROT_Z })
            {
                column.Parameters.Insert(new Parameter(release, 0));
            }
            return column;
        }

        /// <summary>
        /// A support of the given kind (0 point, 1 line, 2 surface): fixed in X and Y, free to
        /// turn about X, fixed otherwise, unless the caller adds its own codes first.
        /// </summary>
        private static void AddSupport(Document document, BoundaryConditions support, int kind)
        {
            support.Category = document.Settings.Categories[BuiltInCategory.OST_BoundaryConditions];
            support.ObjectType = new Symbol("Boundary Conditions");
            // The kind is stored as an integer parameter and does not check whether the support
            // has a point or curves.
            support.Parameters.Insert(new Parameter(BuiltInParameter.BOUNDARY_PARAM, kind));
            // ROTATION_X is inserted without a presence check, so any caller code for it is not
            // skipped the way the loop below skips codes.
            support.Parameters.Insert(new Parameter(BuiltInParameter.BOUNDARY_CONDITONS_ROTATION_X, 1));
            foreach (BuiltInParameter fixedCode in new BuiltInParameter[] { BuiltInParameter.BOUNDARY_CONDITONS_DISPLACEMENT_X,
                BuiltInParameter.BOUNDARY_CONDITONS_DISPLACEMENT_Y, BuiltInParameter.BOUNDARY_CONDITONS_DISPLACEMENT_Z,
                BuiltInParameter.BOUNDARY_CONDITONS_ROTATION_Y, BuiltInParameter.BOUNDARY_CONDITONS_ROTATION_Z })
            {
                // This check relies on get_Parameter giving null for a code that was never
                // inserted, so codes added by the caller win.
                if (null == support.get_Parameter(fixedCode))
                    support.Parameters.Insert(new Parameter(fixedCode, 0));
            }
            document.Add(support);
        }

        /// <summary>
        /// A 6 by 4 footing, 1.5 thick, at (20, 10, 0), turned by a quarter turn.
        /// </summary>
        private static void AddIsolatedFooting(Document document, Material material)
        {
            // AddFamilyInstance has already added the instance to the document, so this method has
            // no document.Add of its own.
            FamilyInstance footing = AddFamilyInstance(document, "Footing-Rectangular", "1800 x 1200 x 450mm", StructuralType.Footing, BuiltInCategory.OST_StructuralFoundation);
            // Width, length and thickness go on the symbol, the type; the material and cover
            // location go on the instance.
            footing.Symbol.Parameters.Insert(new Parameter(BuiltInParameter.STRUCTURAL_FOUNDATION_WIDTH, 6.0));
            footing.Symbol.Parameters.Insert(new Parameter(BuiltInParameter.STRUCTURAL_FOUNDATION_LENGTH, 4.0));
            footing.Symbol.Parameters.Insert(new Parameter("Thickness", ParameterType.Length, 1.5));
            footing.Parameters.Insert(new Parameter("Structural Material", ParameterType.Material, material.Id));
            footing.Parameters.Insert(new Parameter(BuiltInParameter.STRUCTURAL_REBAR_COVERTYPE_LOCATION_PARAM, 0));
            // The location is turned by Math.PI / 2 radians about its point.
            footing.Location = new LocationPoint(new XYZ(20, 10, 0), Math.PI / 2);
            footing.AnalyticalModel = new AnalyticalModelLocation(new XYZ(20, 10, 0));
        }

        /// <summary>
        /// A footing 3 wide under the first wall, whose bottom face is its outline.
        /// </summary>
        private static void AddContinuousFooting(Document document, Material material)
        {
            ContFootingType footingType = new ContFootingType("Bearing Footing - 900 x 300");
            footingType.Parameters.Insert(new Parameter(BuiltInParameter.FOOTING_MATERIAL, material.Id));
            // The thickness is set on the footing type, not on the footing itself.
            footingType.Parameters.Insert(new Parameter(BuiltInParameter.FOUNDATION_THICKNESS, 1.0));
            document.Add(footingType);
            ContFooting footing = new ContFooting(footingType);
            footing.Category = document.Settings.Categories[BuiltInCategory.OST_StructuralFoundation];
            footing.Parameters.Insert(new Parameter(BuiltInParameter.STRUCTURAL_REBAR_COVERTYPE_LOCATION_PARAM, 0));
            CurveArray axis = new CurveArray();
            // The analytical axis runs at z = -1 from x 0 to 10, under the first wall's span.
            axis.Append(new Line(new XYZ(0, 0, -1), new XYZ(10, 0, -1)));
            footing.AnalyticalModel = new AnalyticalModel3D(axis);
            XYZArray bottom = new XYZArray();
            // The four corners span x 0 to 10 and y -1.5 to 1.5 at z = -2: a face 10 long and 3
            // wide, centred on the wall plane y = 0.
            bottom.Append(new XYZ(0, -1.5, -2));
            bottom.Append(new XYZ(0, 1.5, -2));
            bottom.Append(new XYZ(10, 1.5, -2));
            bottom.Append(new XYZ(10, -1.5, -2));
            Solid solid = new Solid();
            solid.Faces.Append(new PlanarFace(bottom));
            Autodesk.Revit.Geometry.Element geometry = new Autodesk.Revit.Geometry.Element();
            geometry.Objects.Append(solid);
            // The geometry holds one solid with one planar face, the bottom face built above.
            footing.SetGeometry(geometry);
            document.Add(footing);
        }

        private static FamilyInstance AddFamilyInstance(Document document, string family, string type, StructuralType structuralType, BuiltInCategory category)
        {
            // Each call makes a new Family and FamilySymbol, and adds the symbol to the document
            // before the instance that uses it.
            FamilySymbol symbol = new FamilySymbol(new Family(family), type);
            document.Add(symbol);
            FamilyInstance instance = new FamilyInstance(symbol, structuralType);
            instance.Category = document.Settings.Categories[category];
            document.Add(instance);
            return instance;
        }

        /// <summary>
        /// The closed outline a, b, c, a + c - b.
        /// </summary>
        private static CurveArray Rectangle(XYZ a, XYZ b, XYZ c)
        {
            // d is the corner opposite b. The four lines run a to b to c to d and back to a, so
            // the outline is closed.
            XYZ d = a + c - b;
            CurveArray curves = new CurveArray();
            curves.Append(new Line(a, b));
            curves.Append(new Line(b, c));
            curves.Append(new Line(c, d));
            curves.Append(new Line(d, a));
            return curves;
        }
    }
}
