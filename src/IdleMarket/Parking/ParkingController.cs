/*
 * Fixed parking positions, and the three-point bus routes built from them.
 */
using UnityEngine;

namespace Zaltanix.IdleMarket.Parking
{
    public class ParkingController
    {
        public Vector3 CarSpawnPoint = new Vector3(-40, 0, 0);
        public Vector3 BusStop = new Vector3(0, 0, -5);
        public Vector3 ExitPoint = new Vector3(40, 0, 0);
        public Vector3 VipSlotEntry = new Vector3(-10, 0, -10);
        public Vector3 VipSlot = new Vector3(-10, 0, -15);

        /// <summary>
        /// Each call returns a new array read from the current fields, so callers may change it,
        /// and moved points show up in the next path.
        /// </summary>
        public Vector3[] CreatePathForBusEntry()
        {
            return new[] { CarSpawnPoint, new Vector3(-10, 0, 0), BusStop };
        }

        public Vector3[] CreatePathForBusExit()
        {
            return new[] { BusStop, new Vector3(10, 0, 0), ExitPoint };
        }
    }
}
