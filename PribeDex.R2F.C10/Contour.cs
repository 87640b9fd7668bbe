using System;
using System.Collections.Generic;
using Autodesk.Revit.Geometry;

using Point = PribeDex.R2F.Writer.Point;
using PribeDex.R2F.Common;
using PribeDex.R2F.Common.LinearMath;

namespace PribeDex.R2F.C10
{
    /// <summary>
    /// Holds one closed run of curves, linked end to start, and the absolute area computed from
    /// them.
    /// </summary>
    public class Contour
    {
        public List<Curve> collection;

        /// <summary>
        /// Out-of-range indexes return null instead of throwing, so callers can probe past either
        /// end.
        /// </summary>
        private Curve this[int index]
        {
            get {
                if (index < 0) {
                    return null;
                }
                else if (index > collection.Count - 1) {
                    return null;
                }
                else return collection[index];
            }
        }

        private double area;

        public double Area
        {
            get { return area; }
            set { area = value; }
        }

        public Contour()
        {
            area = 0;
            collection = new List<Curve>();
        }

        /// <summary>
        /// The list is copied, so later changes to the caller's list do not reach this contour.
        /// </summary>
        public Contour(ref List<Curve> curveArray)
        {
            area = 0;
            collection = new List<Curve>(curveArray);
        }

        #region Calculate Area

        /// <summary>
        /// Area between the arc and its chord; a near half circle (angle within 0.001 of pi) is
        /// taken as exactly half a disc.
        /// </summary>
        private double ArcArea(Arc arc)
        {
            double r = arc.Radius;
            double circumerence = 2 * Math.PI * r;

            XYZ start = arc.get_EndPoint(0) - arc.Center;
            XYZ end = arc.get_EndPoint(1) - arc.Center;
            // The vector angle lies in 0..pi, so an arc longer than half the circumference is
            // handled below by taking the complement of the full disc.
            double angle = start.Angle(end);
            double area;
            
            if (Math.Abs(Math.PI - angle) < 0.001)
            {
                area = Math.PI * (r * r) / 2;
            }
            else
            {
                area = (r * r) / 2.0 * (angle - Math.Sin(angle));
            }

            // Example: for r = 1 and a 3/4 arc, the full disc is pi and the smaller piece is
            // subtracted from it.
            if (arc.Length > circumerence / 2)
            {
                area = Math.PI * (r * r) - area;
            }

            return area;

        }

        /// <summary>
        /// Area between the elliptical arc and its chord, ab/2 (t - sin t) for a parameter sweep t;
        /// a whole ellipse (t = 2 pi) gives pi ab.
        /// </summary>
        private double EllipseArea(Ellipse ellipse)
        {
            double sweep = ellipse.get_EndParameter(1) - ellipse.get_EndParameter(0);
            return ellipse.RadiusX * ellipse.RadiusY / 2 * (sweep - Math.Sin(sweep));
        }

        /// <summary>
        /// Shoelace sum over neighbouring tessellated points in the XY plane, up to the curve's
        /// end.
        /// </summary>
        private double CurveAreaH(Curve curve)
        {
            double area = 0.0;
            XYZArray array = curve.Tessellate();
            for (int i = 1; i < array.Size; i++)
            {
                Point p1;
                p1.X = array[i - 1].X;
                p1.Y = array[i - 1].Y;
                p1.Z = array[i - 1].Z;
                Point p2;
                p2.X = array[i].X;
                p2.Y = array[i].Y;
                p2.Z = array[i].Z;

                area += (p1.X * p2.Y - p2.X * p1.Y) / 2;
            }
            return area;
        }

        /// <summary>
        /// Same as CurveAreaH but in a vertical plane: points are rotated by the plane angle, then
        /// x is paired with Z.
        /// </summary>
        private double CurveAreaV(Curve curve, double angle)
        {

            double area = 0.0;
            XYZArray array = curve.Tessellate();
            for (int i = 1; i < array.Size; i++)
            {
                double x1 = array[i - 1].X;
                double y1 = array[i - 1].Y;
                Helper.RotatePoint2D(ref x1, ref y1, angle);

                double x2 = array[i].X;
                double y2 = array[i].Y;
                Helper.RotatePoint2D(ref x2, ref y2, angle);

                area += (x1 * array[i].Z - x2 * array[i - 1].Z) / 2;
            }
            
            return area;
        }

        #endregion

        public void AddCurve(Curve c) { collection.Add(c); }

        /// <summary>
        /// Shoelace formula in plan: each line, and the chord of each arc or ellipse, adds
        /// (x0*y1 - x1*y0)/2; an arc or ellipse then adds the area between chord and curve, signed
        /// by the way it turns about Z. The signed total only becomes an area once the absolute
        /// value is taken at the end.
        /// </summary>
        public double CalculateHorizontalArea()
        {
            double area = 0.0;
                
            foreach(Curve c in collection)
            {

                if (c is Line || c is Arc || c is Ellipse)
                {
                    area += (c.get_EndPoint(0).X * c.get_EndPoint(1).Y - c.get_EndPoint(1).X * c.get_EndPoint(0).Y) / 2;
                }
                if (c is Arc)
                {
                    area += Math.Sign((c as Arc).Normal.Z) * ArcArea(c as Arc);
                }
                else if (c is Ellipse)
                {
                    area += Math.Sign((c as Ellipse).Normal.Z) * EllipseArea(c as Ellipse);
                }
                else if (!(c is Line))
                {
                    area += CurveAreaH(c);
                }
            }

            // The absolute value makes the result independent of winding direction.
            this.Area = Math.Abs(area);
            return this.Area;
        }

        /// <summary>
        /// Area of a contour lying in a vertical plane. The plane direction comes from the first
        /// curve with a non-zero plan extent.
        /// </summary>
        public double CalculateVerticalArea()
        {
            Curve curve;
            Vector3 s, e, v;
            double angle = 999;
            // Setting i to Count stops the loop at the first usable curve.
            for (int i = 0; i < collection.Count; i++)
            {
                curve = collection[i];
                s = new Vector3(curve.get_EndPoint(0).X, curve.get_EndPoint(0).Y, 0.0);
                e = new Vector3(curve.get_EndPoint(1).X, curve.get_EndPoint(1).Y, 0.0);
                v = e - s;
                if (Keywords.PRECISION < v.Length)
                {
                    angle = Vector3.Angle(v, Vector3.UnitX);
                    // The turn is by minus the curve's own direction, which lays it along X.
                    if (0 < v.Y)
                    {
                        angle = -angle;
                    }
                    i = collection.Count;
                }
            }

            // 999 is a sentinel: every curve is vertical or degenerate in plan, so the plane
            // orientation is unknown and this throws.
            if (angle == 999)
            {
                throw new Exception("Couldn't find arbitrary angle!");
            }
            // The normal of the plane of turned x and Z, which tells which way an arc turns in it.
            XYZ planeNormal = new XYZ(-Math.Sin(angle), -Math.Cos(angle), 0);

            double area = 0.0;
            double x1, y1, x2, y2;
            foreach (Curve c in collection)
            {
                // As in plan, an arc or ellipse adds its chord's term, then the area between chord
                // and curve.
                if( c is Line || c is Arc || c is Ellipse)
                {
                    x1 = c.get_EndPoint(0).X;
                    y1 = c.get_EndPoint(0).Y;
                    Helper.RotatePoint2D(ref x1, ref y1, angle);
                    x2 = c.get_EndPoint(1).X;
                    y2 = c.get_EndPoint(1).Y;
                    Helper.RotatePoint2D(ref x2, ref y2, angle);
                    // Rotated x is paired with the original Z, so the shoelace sum works in the
                    // wall's own x-Z plane.
                    area += (x1 * c.get_EndPoint(1).Z - x2 * c.get_EndPoint(0).Z) / 2;
                }                
                if (c is Arc)
                {
                    area += Math.Sign((c as Arc).Normal.DotProduct(planeNormal)) * ArcArea(c as Arc);
                }
                else if (c is Ellipse)
                {
                    area += Math.Sign((c as Ellipse).Normal.DotProduct(planeNormal)) * EllipseArea(c as Ellipse);
                }
                else if (!(c is Line))
                {
                    area += CurveAreaV(c, angle);
                }
            }

            this.Area = Math.Abs(area);

            return this.Area;
        }

        /// <summary>
        /// Computes every contour's area, moves the largest to index 0 and keeps the rest in their
        /// order. Returns false, with the list unchanged, if any vertical area fails. An empty list
        /// throws.
        /// </summary>
        public static bool FindLargestCountour(ref List<Contour> contourArray, bool horizontal)
        {

            Contour contour = contourArray[0];

            if (horizontal)
            {
                contour.CalculateHorizontalArea();
            }
            else
            {
                try
                {
                    contour.CalculateVerticalArea();
                }
                catch
                {
                    return false;
                }
            }

            foreach( Contour c in contourArray)
            {
                if (horizontal)
                {
                    c.CalculateHorizontalArea();
                }
                else
                {
                    try
                    {
                        c.CalculateVerticalArea();
                    }
                    catch
                    {
                        return false;
                    }
                }


                // Strict less-than keeps the earliest contour when two areas are equal.
                if (contour.Area < c.Area)
                {
                    contour = c;
                }
            }

            // Remove drops the chosen reference. The rest are then appended after it.
            contourArray.Remove(contour);

            List<Contour> tempArray = new List<Contour>();
            tempArray.Add(contour);

            foreach (Contour c in contourArray)
            {
                tempArray.Add(c);
            }

            contourArray.Clear();
            contourArray.AddRange(tempArray);
            tempArray.Clear();
            return true;
        }

        /// <summary>
        /// Sorts contours based on area. Given concave polygons there will naturally be one contour with the
        /// largest area. This is the outer boundary. Sorts contours based on orientation, and returns the outer
        /// boundary first. Returns false if the area of a contour could not be calculated.
        /// </summary>
        public static bool SortCurves(ref List<Curve> collection, bool horizontal)
        {

            List<Contour> contourArray = new List<Contour>();
            Contour contour = null;
            while (0 < collection.Count)
            {
                // k is the number of curves consumed into this contour, and they are removed from
                // the head of the list.
                int k = 0;
                Curve c1 = collection[0]; //kontur elso eleme
                contour = new Contour();
                contour.AddCurve(c1);
                // A lone remaining curve forms a contour by itself.
                if (collection.Count == 1)
                {
                    k = 1;
                    contourArray.Add(contour);
                }
                for (int i = 1; i < collection.Count; i++)
                {
                    Curve c2 = collection[i];
                    //It's very inportant the precision between two points will be higher than the smallest gap between points,
                    //which will define a contour.
                    if (Math.Abs(c1.get_EndPoint(1).X - c2.get_EndPoint(0).X) < Keywords.PRECISION && Math.Abs(c1.get_EndPoint(1).Y - c2.get_EndPoint(0).Y) < Keywords.PRECISION
                         && Math.Abs(c1.get_EndPoint(1).Z - c2.get_EndPoint(0).Z) < Keywords.PRECISION)
                    {
                        contour.AddCurve(c2);
                        c1 = c2;
                        if (collection.Count == i + 1)
                        {
                            k = i + 1;
                            contourArray.Add(contour);
                        }
                    }
                    else
                    {
                        // The first curve that does not continue the chain ends the contour at i,
                        // and that curve starts the next one.
                        k = i;
                        contourArray.Add(contour);
                        i = collection.Count;
                    }
                }
                collection.RemoveRange(0, k);
            }            

            bool found = FindLargestCountour(ref contourArray, horizontal);

            foreach (Contour c in contourArray)
            {
                // The input list is refilled in the sorted contour order, or, when no largest
                // contour is found, in the order found.
                collection.AddRange(c.collection);
            }

            return found;
        }
    }
}
