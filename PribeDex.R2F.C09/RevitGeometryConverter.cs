/*
 * Converts Revit curves, whose coordinates are in feet, into the writer's curve arrays in
 * millimetres. A line becomes one two-point curve. An arc becomes one curve holding its start, end
 * and centre, followed by its normal. An ellipse, or any other curve type, is tessellated and
 * split into straight two-point pieces.
 */
using System;
using PribeDex.R2F.Common;
using PribeDex.R2F.Writer;
using Autodesk.Revit.Geometry;

namespace PribeDex.R2F.C09
{
    public class RevitGeometryConverter
    {
        #region Methods
        /// <summary>
        /// Returns one element for lines and arcs, and several for tessellated curves. It never
        /// returns null: every branch either fills the array or throws.
        /// </summary>
        public static global::PribeDex.R2F.Writer.Curve[] ConvertCurve(ref Autodesk.Revit.Geometry.Curve curve)
        {
            global::PribeDex.R2F.Writer.Curve[] curves = null;
            if (curve is Line)
            {
                Line line = curve as Line;
                curves = new global::PribeDex.R2F.Writer.Curve[1];
                    curves[0] = new global::PribeDex.R2F.Writer.Curve(new global::PribeDex.R2F.Writer.Point[] {
                        FeetToMmPoint(line.get_EndPoint( 0)), FeetToMmPoint(line.get_EndPoint( 1)) });
            }
            else if (curve is Arc)
            {
                Arc arc = curve as Arc;
                curves = new global::PribeDex.R2F.Writer.Curve[1];
                            // The fourth point is the arc's normal. It is a direction, not a
                            // position, so it is copied unconverted from feet.
                            curves[0] = new global::PribeDex.R2F.Writer.Curve(new global::PribeDex.R2F.Writer.Point[] {
                    FeetToMmPoint( arc.get_EndPoint( 0)), FeetToMmPoint(arc.get_EndPoint(1)), FeetToMmPoint(arc.Center), 
                    new global::PribeDex.R2F.Writer.Point(arc.Normal.X, arc.Normal.Y, arc.Normal.Z) });
            }
            else if (curve is Ellipse)
            {
                Ellipse ellipse = curve as Ellipse;
                XYZArray points = ellipse.Tessellate();
                int index = 0;
                // Segments join every second tessellated point, so the count is Size / 2. Example:
                // with 6 points, the loop makes 0–2 and 2–4, and the tail adds 4–5, giving 3
                // curves. With 5 points, the loop makes 0–2 and 2–4, the tail is skipped, and the
                // array of 2 is full.
                curves = new global::PribeDex.R2F.Writer.Curve [points.Size / 2];
                for (int i = 2; i < points.Size; i += 2)
                {
                    global::PribeDex.R2F.Writer.Point first = FeetToMmPoint(points[i - 2]);
                    global::PribeDex.R2F.Writer.Point second = FeetToMmPoint(points[i]);
                    curves[index] = new global::PribeDex.R2F.Writer.Curve(new global::PribeDex.R2F.Writer.Point[] {first, second});
                    index++;
                }
                // With an even count the loop stops short of the last point. This extra piece
                // links the last two points so the polyline still ends at the curve's end.
                if(points.Size % 2 == 0)
                {
                    global::PribeDex.R2F.Writer.Point first = FeetToMmPoint(points[points.Size - 2]);
                    global::PribeDex.R2F.Writer.Point second = FeetToMmPoint(points[points.Size - 1]);
                    curves[index] = new global::PribeDex.R2F.Writer.Curve(new global::PribeDex.R2F.Writer.Point[] { first, second });
                }
            }
            else
            {
                // Exceptions from tessellating or converting an unrecognised curve type are
                // replaced by one that names the type. The ellipse branch is outside this try, so
                // its exceptions pass through unchanged.
                try
                {
                    XYZArray points = curve.Tessellate();
                    int index = 0;
                    curves = new global::PribeDex.R2F.Writer.Curve[points.Size / 2];
                    for (int i = 2; i < points.Size; i += 2)
                    {
                        global::PribeDex.R2F.Writer.Point first = FeetToMmPoint(points[i - 2]);
                        global::PribeDex.R2F.Writer.Point second = FeetToMmPoint(points[i]);
                        curves[index] = new global::PribeDex.R2F.Writer.Curve(new global::PribeDex.R2F.Writer.Point[] { first, second });
                        index++;
                    }
                    if (points.Size % 2 == 0)
                    {
                        global::PribeDex.R2F.Writer.Point first = FeetToMmPoint(points[points.Size - 2]);
                        global::PribeDex.R2F.Writer.Point second = FeetToMmPoint(points[points.Size - 1]);
                        curves[index] = new global::PribeDex.R2F.Writer.Curve(new global::PribeDex.R2F.Writer.Point[] { first, second });
                    }
                }
                catch
                {
                    throw new Exception("Model contains unsupported geometry: " + curve.GetType().Name);
                }
            }
            return curves;
        }
        /// <summary>
        /// Converts X, Y and Z separately with the same feet-to-millimetre routine, keeping their
        /// order.
        /// </summary>
        public static global::PribeDex.R2F.Writer.Point FeetToMmPoint(XYZ value)
        {
            return new global::PribeDex.R2F.Writer.Point(global::PribeDex.R2F.Common.UnitConverter.FeetToMillimeter(value.X),
                global::PribeDex.R2F.Common.UnitConverter.FeetToMillimeter(value.Y),
                global::PribeDex.R2F.Common.UnitConverter.FeetToMillimeter(value.Z));
        }
        #endregion
    }
}
