using System;
using UnityEngine;
using Zenject;
using Zaltanix.IdleMarket.Behaviours;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.Parking;

namespace Zaltanix.IdleMarket.Cars
{
    /// <summary>
    /// Drives a car through the parking: to the VIP slot and into it, and out of it and away.
    /// </summary>
    public class CarMovementView : MonoBehaviour
    {
        public enum Phase
        {
            ParkingIn,
            TravelingToVipSlot,
            ParkingOut,
            TravelingOutOfParking,
            Parked
        }

        [SerializeField]
        private SplineMovable _movable;

        [Inject]
        private MarketSystem _marketSystem;

        private Vector3 _travelEnd;

        public Phase TravelPhase { get; private set; }

        private ParkingController Parking => _marketSystem.parkingController;

        public void GoToVipParkingSlot(Action onArrived)
        {
            transform.position = Parking.CarSpawnPoint;
            Travel(Phase.TravelingToVipSlot, Parking.VipSlotEntry, () =>
                Travel(Phase.ParkingIn, Parking.VipSlot, () =>
                {
                    TravelPhase = Phase.Parked;
                    onArrived();
                }));
        }

        public void LeaveParkingFromVipSlot(Action onLeft)
        {
            Travel(Phase.ParkingOut, Parking.VipSlotEntry, () =>
                Travel(Phase.TravelingOutOfParking, Parking.ExitPoint, onLeft));
        }

        /// <summary>
        /// Stops at the end of the current travel, without going on.
        /// </summary>
        public void FinishCurrentTravelInstantly()
        {
            _movable.Stop();
            transform.position = _travelEnd;
        }

        public void ParkInVipSlotInstantly()
        {
            _movable.Stop();
            transform.position = Parking.VipSlot;
            TravelPhase = Phase.Parked;
        }

        public void PlaceOutsideParking()
        {
            _movable.Stop();
            transform.position = Parking.ExitPoint;
        }

        private void Travel(Phase phase, Vector3 destination, Action onDone)
        {
            TravelPhase = phase;
            _travelEnd = destination;
            _movable.Move(new[] { transform.position, destination }, onDone);
        }
    }
}
