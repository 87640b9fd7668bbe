using System;

namespace PribeDex.R2F.Common.LinearMath
{
  /// <summary>
  /// A vector in 3d space, as the contours use it to find the direction of a vertical plane.
  /// </summary>
  public struct Vector3
  {
    public double X;
    public double Y;
    public double Z;

    public static readonly Vector3 UnitX = new Vector3(1, 0, 0);

    public Vector3(double x, double y, double z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public double Length
    {
      get { return Math.Sqrt(X * X + Y * Y + Z * Z); }
    }

    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
      return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    }

    /// <summary>
    /// The angle between two vectors in radians, 0 to pi. The cosine is clamped so that rounding
    /// never leaves the range of Acos.
    /// </summary>
    public static double Angle(Vector3 a, Vector3 b)
    {
      double cos = (a.X * b.X + a.Y * b.Y + a.Z * b.Z) / (a.Length * b.Length);
      return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
    }
  }
}
