using System.Collections.Generic;
using Zenject;
using Zaltanix.IdleMarket.Pool;

namespace Zaltanix.IdleMarket.Cars
{
    /// <summary>
    /// Holds the cars on the map; a car that has left the parking is removed and its view goes back
    /// to the pool. Normal shoppers' cars are a plain stand-in: none come.
    /// </summary>
    public class CarSystem
    {
        [Inject(Id = "gameplay")] private GameObjectPool _pool;

        private readonly List<CarController> _cars = new List<CarController>();
        private readonly List<CarController> _deletedCars = new List<CarController>();

        public bool HasVIPCar => _cars.Exists(car => car.Model.isVIP);

        public void Add(CarController car)
        {
            _cars.Add(car);
            car.View.onLeftParking = view => _deletedCars.Add(car);
        }

        public void Tick(float deltaTime)
        {
            foreach (var car in _cars)
            {
                car.Tick();
            }
        }

        public void ProcessDeletedCars()
        {
            foreach (var car in _deletedCars)
            {
                _cars.Remove(car);
                _pool.unloadObject(car.View.gameObject);
            }
            _deletedCars.Clear();
        }

        public void DeleteAll()
        {
            _deletedCars.Clear();
            _deletedCars.AddRange(_cars);
            ProcessDeletedCars();
        }
    }
}
