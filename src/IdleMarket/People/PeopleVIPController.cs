using Zaltanix.IdleMarket.Cars;

namespace Zaltanix.IdleMarket.People
{
    public class PeopleVIPController : PeopleController
    {
        private CarController _car;

        public PeopleVIPController(PeopleModel model) : base(model)
        {
        }

        public void EnablePerson(int spot, CarController car)
        {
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
