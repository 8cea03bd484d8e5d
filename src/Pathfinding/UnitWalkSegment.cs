/*
 * One timed straight stretch of a walk: the position moves linearly from Start to End over
 * MaxTimeToReachEnd seconds after StartTime, and is held at Start before and at End after.
 */
using UnityEngine;

namespace Zaltanix.Pathfinding
{
    public class UnitWalkSegment
    {
        public double StartTime;
        public Vector3 Start;
        public Vector3 Direction;
        public Vector3 End;
        public double MaxTimeToReachEnd;
        public Vector3 Displacement;

        public Vector3 GetPositionAt(double time)
        {
            if(time < StartTime)
            {
                return Start;
            }
            // A zero or NaN duration, from zero length, yields Start.
            if (double.IsNaN(MaxTimeToReachEnd) || MaxTimeToReachEnd == 0)
            {
                return Start;
            }
            if (time > StartTime + MaxTimeToReachEnd)
            {
                return End;
            }

            return Start + Displacement * ((float)(time - StartTime) / (float)MaxTimeToReachEnd);
        }
    }
}
