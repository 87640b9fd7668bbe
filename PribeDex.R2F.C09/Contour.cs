using System;
using System.Collections.Generic;
using System.Linq;
using  PribeDex.R2F.Common.LinearMath;
using Autodesk.Revit.Geometry;
using Helper = PribeDex.R2F.Common.Helper;
using Point = PribeDex.R2F.Writer.Point;

namespace PribeDex.R2F.C09
{
    /// <summary>
    /// Holds one chain of connected curves and the last area worked out for it.
    /// </summary>
    public class Contour
    {
        const double epsilon = 1e-09;
        public  List<Curve> collection;
        private double area;

        public Contour()
        {
            area = 0;
            collection = new List<Curve>();
        }

        // Constructor of Contour
        public Contour(ref   List<Curve> curveArray)
        {
            area = 0;
            collection = new List<Curve>(curveArray);
        }

        public double Area
        {
            get { return area; }
            set { area = value; }
        }

        public void AddCurve(Curve c)
        {
            collection.Add(c);
        }

        // calculate area in horizontal 
        public double CalculateHorizontalArea()
        {
            double Area = 0;
            foreach (Curve c in collection)
            {
                if (c is Line || c is Arc || c is Ellipse)
                {  // Calculate Area of Line, or of an arc's or ellipse's chord.
                    // Shoelace term for one edge, taken in the XY plane; summed over a closed
                    // chain it gives the signed area. For example, (0,0) to (2,0) gives 0, and
                    // (2,0) to (2,3) gives 3.
                    Area += (c.get_EndPoint(0).X * c.get_EndPoint(1).Y - c.get_EndPoint(1).X * c.get_EndPoint(0).Y) / 2;
                }
                // An arc or ellipse adds the area between its chord and itself, signed by the way
                // it turns about Z, as the chain's winding signs the shoelace sum.
                if (c is Arc)
                {   // Calculate Area of Arc .
                    Area += Math.Sign((c as Arc).Normal.Z) * ArcArea(c as Arc);
                }
                else if (c is Ellipse)
                {    // Calculate Area of Ellipse.
                    Area += Math.Sign((c as Ellipse).Normal.Z) * EllipseArea(c as Ellipse);
                }
                else if (!(c is Line))
                {		// Calculate Area of HermiteSpline .
                    // Any curve that is not a line, arc or ellipse is sampled through its
                    // tessellation.
                    Area += CurveAreaH(c);
                }
            }
            // The sum is signed by winding direction, so the absolute value is stored. Both
            // clockwise and counter-clockwise outlines then compare by size.
            this.Area = Math.Abs(Area);
            return this.Area;
        }


        // calculate area in vertical
        public double CalculateVerticalArea()
        {
            // 999 marks that no angle was found, since it lies outside the range Vector3.Angle can
            // return.
            double angle = 999;   // invalid: 999
            double Area = 0;

            //  Arbitrary angle search
            for (int i = 0; i < collection.Count; i++)
            {
                Curve c = collection[i];
                Vector3 v0 = new Vector3(c.get_EndPoint(0).X, c.get_EndPoint(0).Y, 0);
                Vector3 v1 = new Vector3(c.get_EndPoint(1).X, c.get_EndPoint(1).Y, 0);
                Vector3 v = v1 - v0;
                // The first edge whose XY projection is longer than epsilon sets the plane's
                // direction. Vertical edges are skipped because they give no direction.
                if (epsilon < v.Length)
                {
                    angle = Vector3.Angle(v, Vector3.UnitX);
                    // The turn is by minus the edge's own direction, which lays the edge along X.
                    if (0 < v.Y) angle = -angle;
                    // Setting i to Count ends the loop after the first usable edge.
                    i = collection.Count;  // escape loop
                }
            }

            if (angle == 999)
                throw new Exception("Couldn't find arbitrary angle!");
            // The normal of the plane of turned x and Z, which tells which way an arc turns in it.
            XYZ planeNormal = new XYZ(-Math.Sin(angle), -Math.Cos(angle), 0);

            // Calculate Area based on arbitrary angle..
            foreach (Curve c in collection)
            {
                // As in the horizontal case, an arc or ellipse adds its chord's term here and the
                // area between chord and curve below.
                if (c is Line || c is Arc || c is Ellipse)
                {
                    double x1 = c.get_EndPoint(0).X;
                    double y1 = c.get_EndPoint(0).Y;
                    Helper.RotatePoint2D(ref x1, ref y1, angle);
                    double x2 = c.get_EndPoint(1).X;
                    double y2 = c.get_EndPoint(1).Y;
                    Helper.RotatePoint2D(ref x2, ref y2, angle);
                    // Each endpoint is rotated so its horizontal offset lies along one axis, then
                    // the shoelace term uses that offset and Z.
                    Area += (x1 * c.get_EndPoint(1).Z - x2 * c.get_EndPoint(0).Z) / 2;
                }
                if (c is Arc)
                {   // Calculate Area of Arc .
                    Area += Math.Sign((c as Arc).Normal.DotProduct(planeNormal)) * ArcArea(c as Arc);
                }
                else if (c is Ellipse)
                {  // Calculate Area of Ellipse.
                    Area += Math.Sign((c as Ellipse).Normal.DotProduct(planeNormal)) * EllipseArea(c as Ellipse);
                }
                else if (!(c is Line))
                {   // Calculate Area of HermiteSpline .
                    Area += CurveAreaV(c, angle);
                }
            }
            this.Area = Math.Abs(Area);
            return this.Area;
        }


        #region private function

        // Calculate ArcArea and CurveArea
        double ArcArea(Arc  arc)
        {
            double radius = arc.Radius;
            double length = 2 * Math.PI * radius;

            XYZ startToCenter = arc.get_EndPoint(0) - arc.Center;
            XYZ centerToEnd = arc.get_EndPoint(1) - arc.Center;
            // The angle between the two radii, from 0 to pi. At about pi the arc is treated as a
            // half circle.
            double angle = startToCenter.Angle(centerToEnd);

            double area;

            if (Math.Abs(Math.PI - angle) < 0.001)
            {
                area = Math.PI * (radius * radius) / 2;
            }
            else
            {
                area = (radius * radius) / 2 * (angle - Math.Sin(angle));
            }

            // An arc longer than half the circle takes the full circle's area minus the value
            // above.
            if (arc.Length > (length / 2))
            {
                area = Math.PI * (radius * radius) - area;
            }

            return area;
        }

        // Calculate EllipseArea: the area between the elliptical arc and its chord, ab/2 (t - sin t)
        // for a parameter sweep t; a whole ellipse (t = 2 pi) gives pi ab.
        double EllipseArea(Ellipse  ellipse)
        {
            double sweep = ellipse.get_EndParameter(1) - ellipse.get_EndParameter(0);
            return ellipse.RadiusX * ellipse.RadiusY / 2 * (sweep - Math.Sin(sweep));
        }

        // calculate curve horizontal area
        double CurveAreaH(Curve   curve)
        {
            double Area = 0;
            XYZArray  xyzArray = curve.Tessellate();

            // Each pair of neighbouring tessellation points adds its term, up to the curve's end.
            for ( int i = 1; i < xyzArray.Size; i++ )
            {
                Point p0; p0.X = xyzArray[i-1].X; p0.Y = xyzArray[i-1].Y; p0.Z = xyzArray[i-1].Z;
                Point p1; p1.X = xyzArray[i].X; p1.Y = xyzArray[i].Y;  p1.Z = xyzArray[i].Z;

                // Calculate Area ..
                Area += (p0.X * p1.Y - p1.X * p0.Y) / 2;
            }

            return Area;
        }

        // calculate curve vertical area
        double CurveAreaV(Curve   curve, double angle)
        {
            double Area = 0;
            XYZArray xyzArray = curve.Tessellate();

            for (int i = 1; i < xyzArray.Size; i++)
            {
                double x0 = xyzArray[i - 1].X;
                double y0 = xyzArray[i - 1].Y;
                Helper.RotatePoint2D(ref x0, ref y0, angle);

                double x1 = xyzArray[i].X;
                double y1 = xyzArray[i].Y;
                Helper.RotatePoint2D(ref x1, ref y1, angle);

                Area += (x0 * xyzArray[i].Z - x1 * xyzArray[i - 1].Z) / 2;
            }
            return Area;
        }

        #endregion

        // Indexer of Contour
        Curve this[int index]
        {
            get
            {
                if (index < 0)
                    return null;

                if (index > collection.Count - 1)
                    return null;

                return collection[index];
            }
        }

       /// <summary>
       /// Works out the area of every contour, then moves the largest one to index 0 and keeps the
       /// order of the rest. Returns false, with the list unchanged, if a vertical area cannot be
       /// found. Throws if the list is empty.
       /// </summary>
       public  static bool  FindLargestCountour(  ref List<Contour> contourArray, bool horizontal)
        {
            Contour maxContour = contourArray[0];

            if (horizontal)
                maxContour.CalculateHorizontalArea();
            else
            {
                try
                { maxContour.CalculateVerticalArea(); }
                catch    { return false; }
            }

            foreach (Contour c in contourArray)
            {
                if (horizontal)
                    c.CalculateHorizontalArea();
                else
                {
                    try
                    {c.CalculateVerticalArea();}
                    catch{ return false; }
                }

                // Strict less-than means that, when two areas tie, the earlier contour stays the
                // largest.
                if (maxContour.Area < c.Area)
                    maxContour = c;
            }

            contourArray.Remove(maxContour);

            // Move max value to 0 index ..
            List<Contour> arrayTemp = new List<Contour>();
            arrayTemp.Add(maxContour);
            foreach( Contour c in contourArray)
                arrayTemp.Add(c);

            contourArray.Clear();
            contourArray.AddRange(arrayTemp);
            arrayTemp.Clear();

            return true;
        }

        // Sort curves by creating contour..
        public  static bool SortCurves(ref List<Curve>  collection, bool horizontal)
        {
            List<Contour>  arrayContours = new  List<Contour>();
            Contour tempContour = null;

            // Splits the list into chains. Each chain starts at the head and takes the following
            // curves while each one starts where the last one ended.
            while (0 < collection.Count)
            {
                int lastIdx = 0;
                Curve c = collection[0];
                tempContour  = new  Contour();
                tempContour.AddCurve(c);

                for (int i = 1; i < collection.Count; i++)
                {
                    Curve nextCurve = collection[i];

                    // Fixed point issue ..
                    if ((Math.Abs(c.get_EndPoint(1).X - nextCurve.get_EndPoint(0).X) < epsilon) &&
                        (Math.Abs(c.get_EndPoint(1).Y - nextCurve.get_EndPoint(0).Y) < epsilon) &&
                        (Math.Abs(c.get_EndPoint(1).Z - nextCurve.get_EndPoint(0).Z) < epsilon))
                    {
                        tempContour.AddCurve(nextCurve);
                        c = nextCurve;

                        // The chain reached the end of the list, so all of its curves are removed.
                        if (collection.Count == (i + 1))
                        {
                            lastIdx = i + 1;
                                arrayContours.Add(tempContour);
                        }
                    }
                    else
                    {
                        // The first curve that does not join ends the chain. Curves that would
                        // join only out of order start new contours.
                        lastIdx = i;
                            arrayContours.Add(tempContour);
                            i = collection.Count;
                    }
                } 

                // a single remaining curve forms its own contour
                if (0 == lastIdx)
                {
                    lastIdx = 1;
                    arrayContours.Add(tempContour);
                }
                
                // Removes the curves just grouped, so the loop always ends.
                collection.RemoveRange(0, lastIdx);
            } 

            bool found = FindLargestCountour(ref arrayContours, horizontal);

            // The input list is refilled with the largest contour's curves first, then the other
            // contours in the order they were found; with no largest one, all in the order found.
            foreach (Contour con in arrayContours)
                collection.AddRange(con.collection);

            return found;
        }
    }
}
