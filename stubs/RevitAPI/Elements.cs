// Stand-in for the element classes of the Revit 2009/2010 API (namespaces Autodesk.Revit.Elements,
// Autodesk.Revit.Structural and Autodesk.Revit.Structural.Enums). Revit is a host program and is
// not rebuilt: each class holds what a host gives it, with the members the add-ins read.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.Revit.Geometry;
using Autodesk.Revit.Structural;
using Autodesk.Revit.Structural.Enums;

namespace Autodesk.Revit.Elements
{
    public class Material : Element
    {
        public Material(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// A wall or floor type: its layers.
    /// </summary>
    public class HostObjAttributes : Symbol
    {
        private readonly CompoundStructure compoundStructure;

        public HostObjAttributes(string name, CompoundStructure compoundStructure)
            : base(name)
        {
            this.compoundStructure = compoundStructure;
        }

        public CompoundStructure CompoundStructure
        {
            get { return compoundStructure; }
        }
    }

    public class WallType : HostObjAttributes
    {
        public WallType(string name, CompoundStructure compoundStructure)
            : base(name, compoundStructure)
        {
        }
    }

    public class FloorType : HostObjAttributes
    {
        public FloorType(string name, CompoundStructure compoundStructure)
            : base(name, compoundStructure)
        {
        }
    }

    public class Wall : Element
    {
        public Wall(WallType wallType)
            : base(wallType.Name)
        {
            ObjectType = wallType;
        }

        public WallType WallType
        {
            get { return ObjectType as WallType; }
        }
    }

    public class Floor : Element
    {
        public Floor(FloorType floorType)
            : base(floorType.Name)
        {
            ObjectType = floorType;
        }

        public FloorType FloorType
        {
            get { return ObjectType as FloorType; }
        }
    }

    public class Family : Element
    {
        public Family(string name)
            : base(name)
        {
        }
    }

    public class FamilySymbol : Symbol
    {
        private readonly Family family;

        public FamilySymbol(Family family, string name)
            : base(name)
        {
            this.family = family;
        }

        public Family Family
        {
            get { return family; }
        }
    }

    /// <summary>
    /// A placed family: a beam, column, brace or isolated footing, told apart by its category.
    /// </summary>
    public class FamilyInstance : Element
    {
        private readonly StructuralType structuralType;
        /// <summary>
        /// Every instance faces (0, 1, 0) here until a host sets another vector, whereas Revit
        /// works out the facing direction from how the instance is placed and oriented.
        /// </summary>
        private XYZ facingOrientation = new XYZ(0, 1, 0);

        public FamilyInstance(FamilySymbol symbol, StructuralType structuralType)
            : base(symbol.Name)
        {
            ObjectType = symbol;
            this.structuralType = structuralType;
        }

        public FamilySymbol Symbol
        {
            get { return ObjectType as FamilySymbol; }
        }

        public StructuralType StructuralType
        {
            get { return structuralType; }
        }

        public XYZ FacingOrientation
        {
            get { return facingOrientation; }
            set { facingOrientation = value; }
        }
    }

    public class BoundaryConditions : Element
    {
        private readonly XYZ point;
        private readonly CurveArray curves;
        private readonly Element hostElement;

        /// <summary>
        /// A support at a point, along curves, or on a host's surface; the ones not used are null.
        /// </summary>
        public BoundaryConditions(XYZ point, CurveArray curves, Element hostElement)
            : base("Boundary Conditions")
        {
            this.point = point;
            this.curves = null == curves ? new CurveArray() : curves;
            this.hostElement = hostElement;
        }

        public XYZ Point
        {
            get { return point; }
        }

        public int NumCurves
        {
            get { return curves.Size; }
        }

        public Curve get_Curve(int index)
        {
            return curves[index];
        }

        public Element HostElement
        {
            get { return hostElement; }
        }
    }

    public class ContFootingType : Symbol
    {
        public ContFootingType(string name)
            : base(name)
        {
        }
    }

    public class ContFooting : Element
    {
        public ContFooting(ContFootingType footingType)
            : base(footingType.Name)
        {
            ObjectType = footingType;
        }

        public ContFootingType FootingType
        {
            get { return ObjectType as ContFootingType; }
        }
    }
}

namespace Autodesk.Revit.Structural.Enums
{
    public enum StructuralType
    {
        NonStructural = 0,
        Beam,
        Brace,
        Column,
        Footing
    }

    /// <summary>
    /// Besides these, a layer function of 200 counts as structural to the add-ins.
    /// </summary>
    public enum CompoundStructureLayerFunction
    {
        Structure = 1,
        Substrate = 2,
        Insulation = 3,
        Finish = 4,
        Membrane = 5
    }
}

namespace Autodesk.Revit.Structural
{
    public class CompoundStructureLayer
    {
        private readonly CompoundStructureLayerFunction function;
        private readonly double thickness;
        private readonly Elements.Material material;

        public CompoundStructureLayer(CompoundStructureLayerFunction function, double thickness, Elements.Material material)
        {
            this.function = function;
            this.thickness = thickness;
            this.material = material;
        }

        public CompoundStructureLayerFunction Function
        {
            get { return function; }
        }

        /// <summary>
        /// In feet.
        /// </summary>
        public double Thickness
        {
            get { return thickness; }
        }

        public Elements.Material Material
        {
            get { return material; }
        }
    }

    public class CompoundStructureLayerArray : IEnumerable
    {
        private readonly List<CompoundStructureLayer> layers = new List<CompoundStructureLayer>();

        public int Size
        {
            get { return layers.Count; }
        }

        public void Append(CompoundStructureLayer layer)
        {
            layers.Add(layer);
        }

        public IEnumerator GetEnumerator()
        {
            return layers.GetEnumerator();
        }
    }

    public class CompoundStructure
    {
        private readonly CompoundStructureLayerArray layers = new CompoundStructureLayerArray();

        public CompoundStructureLayerArray Layers
        {
            get { return layers; }
        }
    }

    public abstract class AnalyticalModel
    {
    }

    /// <summary>
    /// The outline of a wall, floor or footing.
    /// </summary>
    public abstract class AnalyticalModelCurves : AnalyticalModel
    {
        private readonly CurveArray curves;

        protected AnalyticalModelCurves(CurveArray curves)
        {
            this.curves = curves;
        }

        public CurveArray Curves
        {
            get { return curves; }
        }
    }

    public class AnalyticalModelWall : AnalyticalModelCurves
    {
        public AnalyticalModelWall(CurveArray curves)
            : base(curves)
        {
        }
    }

    public class AnalyticalModelFloor : AnalyticalModelCurves
    {
        public AnalyticalModelFloor(CurveArray curves)
            : base(curves)
        {
        }
    }

    public class AnalyticalModel3D : AnalyticalModelCurves
    {
        public AnalyticalModel3D(CurveArray curves)
            : base(curves)
        {
        }
    }

    /// <summary>
    /// The line of a beam, column or brace.
    /// </summary>
    public class AnalyticalModelFrame : AnalyticalModel
    {
        private readonly Curve curve;

        public AnalyticalModelFrame(Curve curve)
        {
            this.curve = curve;
        }

        public Curve Curve
        {
            get { return curve; }
        }
    }

    /// <summary>
    /// The point of an isolated footing.
    /// </summary>
    public class AnalyticalModelLocation : AnalyticalModel
    {
        private readonly XYZ point;

        public AnalyticalModelLocation(XYZ point)
        {
            this.point = point;
        }

        public XYZ Point
        {
            get { return point; }
        }
    }
}
