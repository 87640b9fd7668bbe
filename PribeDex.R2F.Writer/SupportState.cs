namespace PribeDex.R2F.Writer
{
    /// <summary>
    /// A support state has a point that describes the state of the motion and the state of
    /// the rotation.
    /// </summary>
    public class SupportState
    {
        /// <summary>
        /// The state of motion, where 0 is free motion, and 1 is fixed.
        /// </summary>
        public Point Motion;

        /// <summary>
        /// The state of rotation, where 0 is free rotation, and 1 is fixed.
        /// </summary>
        public Point Rotation;

        /// <summary>
        /// Makes a new connection state with all states of free rotation and motion
        /// </summary>
        public SupportState()
        {
            
        }

        /// <summary>
        /// Makes a new connection state with a specified motion and rotation state
        /// </summary>
        /// <param name="motion">The motion state</param>
        /// <param name="rotation">The rotation state</param>
        public SupportState(Point motion, Point rotation)
        {
            // Point is a struct, so the motion and rotation values are copied; later changes to
            // the caller's points do not reach this state.
            Motion = motion;
            // The parameterless constructor leaves both points at 0,0,0, which by the rule above
            // means free in every axis.
            Rotation = rotation;
        }
    }
}
