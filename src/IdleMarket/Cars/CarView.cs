using System;
using UnityEngine;
using Zenject;
using Zaltanix.IdleMarket.Market;

namespace Zaltanix.IdleMarket.Cars
{
    /// <summary>
    /// A car on the map, moved by its CarMovementView. A tap on it goes to onClicked.
    /// </summary>
    public abstract class CarView : MonoBehaviour
    {
        [Inject]
        protected MarketSystem _marketSystem;

        [SerializeField]
        protected CarMovementView _car;

        public bool goingToParking;
        public bool hasArrivedToZone;

        public Action<CarView> onClicked;
        public Action<CarView> onLeftParking;

        public abstract bool EnterParking();

        public abstract void ExitParking();

        public abstract void ForcePark();

        public bool IsParkingFinished()
        {
            return !goingToParking && _car.TravelPhase == CarMovementView.Phase.Parked;
        }

        protected void OnLeaveParkingFinished()
        {
            onLeftParking?.Invoke(this);
        }

        void OnMouseDown()
        {
            onClicked?.Invoke(this);
        }
    }
}
