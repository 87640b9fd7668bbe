/*
 * Turns a Revit curve into writer curves, converting coordinates from feet to millimetres. A line
 * gives one two-point curve. An arc gives one four-point curve: start, end, centre and the unit
 * normal, which is left unscaled. Ellipses and other curves are tessellated and split into
 * straight segments. A curve that cannot be tessellated raises an exception naming its type.
 */
using System;
using Autodesk.Revit.Geometry;

using Point = PribeDex.R2F.Writer.Point;

//should convert revit geometry to our geometry representation!

namespace PribeDex.R2F.C10
{
    public class RevitGeometryConverter
    {
        /// <summary>
        /// Returns an array of writer curves; only ellipses and tessellated curves can give more
        /// than one.
        /// </summary>
        public static PribeDex.R2F.Writer.Curve[] ConvertCurve(ref Autodesk.Revit.Geometry.Curve curve)
        {
            Writer.Curve[] rc = null;
            if (curve is Autodesk.Revit.Geometry.Line)
            {
                rc = new Writer.Curve[1];
                Autodesk.Revit.Geometry.Line line = curve as Autodesk.Revit.Geometry.Line;
                rc[0] = new Writer.Curve(new Point[] {FeetToMmPoint(line.get_EndPoint(0)),
                                                        FeetToMmPoint(line.get_EndPoint(1)) });

            }
            else if (curve is Autodesk.Revit.Geometry.Arc)
            {
                Autodesk.Revit.Geometry.Arc arc = curve as Autodesk.Revit.Geometry.Arc;
                rc = new Writer.Curve[1];
                rc[0] = new Writer.Curve(new Point[] { FeetToMmPoint(arc.get_EndPoint(0)), 
                                                         FeetToMmPoint(arc.get_EndPoint(1)),
                                                         FeetToMmPoint(arc.Center), 
                                                         new Point(arc.Normal.X, 
                                                                   arc.Normal.Y, 
                                                                   arc.Normal.Z) });
            }
            else if (curve is Autodesk.Revit.Geometry.Ellipse)
            {
                Autodesk.Revit.Geometry.Ellipse ellipse = curve as Autodesk.Revit.Geometry.Ellipse;
                XYZArray array = ellipse.Tessellate();
                int index = 0;
                // Segments join every second tessellated point, dropping the points in between.
                // With 5 points, the array size is 2 and the loop makes 0-2 and 2-4. With 6
                // points, the size is 3: the loop makes 0-2 and 2-4, then the even-size branch
                // adds 4-5.
                rc = new Writer.Curve[array.Size / 2];
                for (int i = 2; i < array.Size; i += 2)
                {
                    Point p1 = FeetToMmPoint(array[i - 2]);
                    Point p2 = FeetToMmPoint(array[i]);
                    rc[index] = new Writer.Curve(new Point[] { p1, p2 });
                    index++;
                }
                // An even count leaves the last point beyond the final even index, so one more
                // segment reaches it.
                if (array.Size % 2 == 0)
                {
                    Point p1 = FeetToMmPoint(array[array.Size - 2]);
                    Point p2 = FeetToMmPoint(array[array.Size - 1]);
                    rc[index] = new Writer.Curve(new Point[] { p1, p2 });
                }                
            }
            else
            {
                try
                {
                    XYZArray array = curve.Tessellate();                    
                    int index = 0;
                    rc = new Writer.Curve[array.Size / 2];
                    for (int i = 2; i < array.Size; i += 2)
                    {
                        Point p1 = FeetToMmPoint(array[i - 2]);
                        Point p2 = FeetToMmPoint(array[i]);
                        rc[index] = new Writer.Curve(new Point[] { p1, p2 });
                        index++;
                    }
                    if (array.Size % 2 == 0)
                    {
                        Point p1 = FeetToMmPoint(array[array.Size - 2]);
                        Point p2 = FeetToMmPoint(array[array.Size - 1]);
                        rc[index] = new Writer.Curve(new Point[] { p1, p2 });
                    }
                }
                catch
                {
                    // Any exception from tessellation or segment building is replaced by this one,
                    // so the caller sees only the curve's type name.
                    throw new Exception("Model contains unsupported geometry: " + curve.GetType().Name);
                }
            }

            return rc;
        }

        /// <summary>
        /// Each coordinate is converted separately with the shared feet-to-millimetre conversion.
        /// </summary>
        public static Point FeetToMmPoint(XYZ value)
        {
            
            return new Point( PribeDex.R2F.Common.UnitConverter.FeetToMillimeter(value.X),
                              PribeDex.R2F.Common.UnitConverter.FeetToMillimeter(value.Y),
                              PribeDex.R2F.Common.UnitConverter.FeetToMillimeter(value.Z));
        }
    }
}
