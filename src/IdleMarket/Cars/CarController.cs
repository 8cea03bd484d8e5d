namespace Zaltanix.IdleMarket.Cars
{
    /// <summary>
    /// Runs a car: it takes the taps on its view, and once parked waits for its people to return.
    /// </summary>
    public class CarController
    {
        public enum eStatus
        {
            GOING_TO_PARKING,
            WAITING_TO_RETURN_PEOPLE
        }

        public CarModel Model { get; }

        public CarView View { get; }

        public eStatus Status { get; protected set; }

        public CarController(CarModel model, CarView view)
        {
            Model = model;
            View = view;
            view.onClicked = OnClickedEvent;
        }

        public void Tick()
        {
            if (Status == eStatus.GOING_TO_PARKING)
            {
                StateGoingToParking();
            }
        }

        protected virtual void StateGoingToParking()
        {
            if (View.IsParkingFinished())
            {
                Status = eStatus.WAITING_TO_RETURN_PEOPLE;
            }
        }

        protected virtual void OnClickedEvent(CarView clickedCarView)
        {
        }
    }
}
