/*
 * Fixed 500-slot segment buffer, filled and read by the walk controller.
 */
using UnityEngine;

namespace Zaltanix.Pathfinding
{
    public class UnitWalkModel
    {
        public const int MAX_SEGMENTS = 500;
        public readonly UnitWalkSegment[] Segments = new UnitWalkSegment[MAX_SEGMENTS];
    }
}
