/*
 * Rotates a point about the origin in place by an angle in radians; for example, (1, 0) by π/2
 * becomes about (0, 1).
 */
using System;

namespace PribeDex.R2F.Common {
  public static class Helper {
    public static void RotatePoint2D(ref double x, ref double y, double radianRotation) {
      double rx = Math.Cos(radianRotation) * x - Math.Sin(radianRotation) * y;
      double ry = Math.Sin(radianRotation) * x + Math.Cos(radianRotation) * y;
      x = rx;
      y = ry;
    }
  }
}
