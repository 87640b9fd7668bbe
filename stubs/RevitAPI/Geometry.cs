// Stand-in for the geometry part of the Revit 2009/2010 API (namespace Autodesk.Revit.Geometry).
// Revit is a host program and is not rebuilt: these are plain in-memory classes with the members
// the R2F add-ins call and the constructors a host needs to build a document. The vector maths,
// curve end points, tessellation and face triangulation are computed, not canned.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.Geometry
{
    /// <summary>
    /// A point or vector in feet.
    /// </summary>
    public class XYZ
    {
        public double X;
        public double Y;
        public double Z;

        public XYZ()
        {
        }

        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public XYZ(XYZ source)
        {
            X = source.X;
            Y = source.Y;
            Z = source.Z;
        }

        public static XYZ operator +(XYZ a, XYZ b)
        {
            return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static XYZ operator -(XYZ a, XYZ b)
        {
            return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static XYZ operator *(XYZ a, double factor)
        {
            return new XYZ(a.X * factor, a.Y * factor, a.Z * factor);
        }

        public double DotProduct(XYZ other)
        {
            return X * other.X + Y * other.Y + Z * other.Z;
        }

        public XYZ Cross(XYZ other)
        {
            return new XYZ(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
        }

        public double Length
        {
            get { return Math.Sqrt(DotProduct(this)); }
        }

        /// <summary>
        /// The angle between this vector and another, 0 to pi.
        /// </summary>
        public double Angle(XYZ other)
        {
            double cos = DotProduct(other) / (Length * other.Length);
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
        }
    }

    public class XYZArray : IEnumerable
    {
        private readonly List<XYZ> points = new List<XYZ>();

        public int Size
        {
            get { return points.Count; }
        }

        public XYZ this[int index]
        {
            get { return points[index]; }
        }

        public void Append(XYZ point)
        {
            points.Add(point);
        }

        public IEnumerator GetEnumerator()
        {
            return points.GetEnumerator();
        }
    }

    public abstract class GeometryObject
    {
    }

    public abstract class Curve : GeometryObject
    {
        public abstract XYZ get_EndPoint(int index);

        /// <summary>
        /// Points along the curve, its end points included.
        /// </summary>
        public abstract XYZArray Tessellate();
    }

    public class Line : Curve
    {
        private readonly XYZ start;
        private readonly XYZ end;

        public Line(XYZ start, XYZ end)
        {
            this.start = start;
            this.end = end;
        }

        public override XYZ get_EndPoint(int index)
        {
            return 0 == index ? start : end;
        }

        public override XYZArray Tessellate()
        {
            XYZArray points = new XYZArray();
            points.Append(start);
            points.Append(end);
            return points;
        }
    }

    /// <summary>
    /// An elliptical arc in the plane of two unit axes: center + xAxis * rx * cos t + yAxis * ry *
    /// sin t for t from startAngle to endAngle. A circular arc has rx equal to ry.
    /// </summary>
    public class Ellipse : Curve
    {
        private const int SEGMENTS = 16;

        private readonly XYZ center;
        private readonly XYZ xAxis;
        private readonly XYZ yAxis;
        private readonly double radiusX;
        private readonly double radiusY;
        private readonly double startAngle;
        private readonly double endAngle;

        public Ellipse(XYZ center, double radiusX, double radiusY, XYZ xAxis, XYZ yAxis, double startAngle, double endAngle)
        {
            this.center = center;
            this.radiusX = radiusX;
            this.radiusY = radiusY;
            this.xAxis = xAxis;
            this.yAxis = yAxis;
            this.startAngle = startAngle;
            this.endAngle = endAngle;
        }

        public XYZ Center
        {
            get { return center; }
        }

        public double RadiusX
        {
            get { return radiusX; }
        }

        public double RadiusY
        {
            get { return radiusY; }
        }

        public XYZ Normal
        {
            get { return xAxis.Cross(yAxis); }
        }

        /// <summary>
        /// The parameter, an angle, at the start (0) or end (1).
        /// </summary>
        public double get_EndParameter(int index)
        {
            return 0 == index ? startAngle : endAngle;
        }

        private XYZ Evaluate(double angle)
        {
            return center + xAxis * (radiusX * Math.Cos(angle)) + yAxis * (radiusY * Math.Sin(angle));
        }

        public override XYZ get_EndPoint(int index)
        {
            return Evaluate(0 == index ? startAngle : endAngle);
        }

        /// <summary>
        /// This always returns SEGMENTS + 1 points, evenly spaced in angle: 17 points for a quarter
        /// circle as for a full one. Revit picks the number of points from the curve's size and a
        /// tolerance.
        /// </summary>
        public override XYZArray Tessellate()
        {
            XYZArray points = new XYZArray();
            for (int i = 0; i <= SEGMENTS; i++)
            {
                points.Append(Evaluate(startAngle + (endAngle - startAngle) * i / SEGMENTS));
            }
            return points;
        }
    }

    public class Arc : Curve
    {
        private readonly Ellipse circle;
        private readonly double sweep;

        public Arc(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            circle = new Ellipse(center, radius, radius, xAxis, yAxis, startAngle, endAngle);
            sweep = endAngle - startAngle;
        }

        public XYZ Center
        {
            get { return circle.Center; }
        }

        public XYZ Normal
        {
            get { return circle.Normal; }
        }

        public double Radius
        {
            get { return circle.RadiusX; }
        }

        public double Length
        {
            get { return Math.Abs(sweep) * circle.RadiusX; }
        }

        public override XYZ get_EndPoint(int index)
        {
            return circle.get_EndPoint(index);
        }

        public override XYZArray Tessellate()
        {
            return circle.Tessellate();
        }
    }

    public class CurveArray : IEnumerable
    {
        private readonly List<Curve> curves = new List<Curve>();

        public int Size
        {
            get { return curves.Count; }
        }

        public Curve this[int index]
        {
            get { return curves[index]; }
        }

        public void Append(Curve curve)
        {
            curves.Add(curve);
        }

        public IEnumerator GetEnumerator()
        {
            return curves.GetEnumerator();
        }
    }

    public class Mesh
    {
        private readonly XYZArray vertices;

        public Mesh(XYZArray vertices)
        {
            this.vertices = vertices;
        }

        public XYZArray Vertices
        {
            get { return vertices; }
        }
    }

    public abstract class Face : GeometryObject
    {
    }

    /// <summary>
    /// A flat face given by its outline, in order.
    /// </summary>
    public class PlanarFace : Face
    {
        private readonly XYZArray outline;

        public PlanarFace(XYZArray outline)
        {
            this.outline = outline;
        }

        /// <summary>
        /// The unit normal from the outline's winding (Newell's method).
        /// </summary>
        public XYZ Normal
        {
            get
            {
                XYZ normal = new XYZ();
                for (int i = 0; i < outline.Size; i++)
                {
                    XYZ a = outline[i];
                    XYZ b = outline[(i + 1) % outline.Size];
                    normal.X += (a.Y - b.Y) * (a.Z + b.Z);
                    normal.Y += (a.Z - b.Z) * (a.X + b.X);
                    normal.Z += (a.X - b.X) * (a.Y + b.Y);
                }
                return normal * (1.0 / normal.Length);
            }
        }

        /// <summary>
        /// The mesh is built from the outline points themselves and holds no triangles, whereas
        /// Revit's Triangulate splits the face into triangles.
        /// </summary>
        public Mesh Triangulate()
        {
            return new Mesh(outline);
        }
    }

    public class FaceArray : IEnumerable
    {
        private readonly List<Face> faces = new List<Face>();

        public void Append(Face face)
        {
            faces.Add(face);
        }

        public IEnumerator GetEnumerator()
        {
            return faces.GetEnumerator();
        }
    }

    public class Solid : GeometryObject
    {
        private readonly FaceArray faces = new FaceArray();

        public FaceArray Faces
        {
            get { return faces; }
        }
    }

    public class GeometryObjectArray : IEnumerable
    {
        private readonly List<GeometryObject> objects = new List<GeometryObject>();

        public void Append(GeometryObject geometryObject)
        {
            objects.Add(geometryObject);
        }

        public IEnumerator GetEnumerator()
        {
            return objects.GetEnumerator();
        }
    }

    /// <summary>
    /// The geometry of an element.
    /// </summary>
    public class Element
    {
        private readonly GeometryObjectArray objects = new GeometryObjectArray();

        public GeometryObjectArray Objects
        {
            get { return objects; }
        }
    }

    /// <summary>
    /// A family instance's geometry: that of its symbol.
    /// </summary>
    public class Instance : GeometryObject
    {
        /// <summary>
        /// Only the symbol's geometry is kept here, with no transform that places it in the model,
        /// unlike Revit, where an Instance also carries the transform of its placement.
        /// </summary>
        private readonly Element symbolGeometry;

        public Instance(Element symbolGeometry)
        {
            this.symbolGeometry = symbolGeometry;
        }

        public Element SymbolGeometry
        {
            get { return symbolGeometry; }
        }
    }

    /// <summary>
    /// This stub's options hold no settings and get_Geometry ignores them, whereas Revit's Options
    /// set such things as the detail level of the geometry returned.
    /// </summary>
    public class Options
    {
    }
}
