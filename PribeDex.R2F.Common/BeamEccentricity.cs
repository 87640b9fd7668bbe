/*
 * Defines four beam eccentricity values, numbered 0 to 3 starting from TOP.
 */
#region Namespaces


#endregion

namespace PribeDex.R2F.Common
{
  public enum BeamEccentricity
  {
    TOP = 0,
    CENTER,
    BOTTOM,
    OTHER
  }
}
