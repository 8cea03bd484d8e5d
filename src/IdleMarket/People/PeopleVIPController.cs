using Zaltanix.IdleMarket.Cars;

namespace Zaltanix.IdleMarket.People
{
    public class PeopleVIPController : PeopleController
    {
        private CarController _car;

        public int Spot { get; private set; }

        public PeopleVIPController(PeopleModel model) : base(model)
        {
        }

        public void EnablePerson(int spot, CarController car)
        {
            Spot = spot;
            _car = car;
        }

        /// <summary>
        /// Gets out of the car and walks into the market.
        /// </summary>
        public void SpawnClient()
        {
            StartFromBus(_car.View.transform.position);
        }
    }
}
