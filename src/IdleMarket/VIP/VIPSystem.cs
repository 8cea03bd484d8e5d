/*
 * Spawns VIP cars. Time is counted only while CarSystem reports no VIP car. Each spawn fills a new
 * car model with VIP people made through the DiContainer, takes a car view from the pool, and
 * hands both to the car factory and CarSystem. The spawned people are also kept here, so they can
 * be removed by id.
 */
using System.Collections.Generic;
using Zenject;
using Zaltanix.IdleMarket.Cars;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.People;
using Zaltanix.IdleMarket.Pool;

namespace Zaltanix.IdleMarket.VIP
{
    /// <summary>
    /// Brings a VIP car with VIP people once no VIP car is on the map and its delay has passed.
    /// </summary>
    public class VIPSystem
    {
        [Inject] private DiContainer _container;
        [Inject(Id = "gameplay")] private GameObjectPool _pool;
        [Inject] private CarVIPController.Factory _carFactory;
        [Inject] private CarSystem _carSystem;

        private readonly List<PeopleVIPController> _people = new List<PeopleVIPController>();
        private float _elapsedTimeWithoutCar;
        private int _carsCount;

        public void Init()
        {
            _elapsedTimeWithoutCar = 0;
        }

        public void Tick(float deltaTime)
        {
            if (_carSystem.HasVIPCar)
            {
                return;
            }
            // With vipCarDelay at 45, the car comes once 45 s have passed with no VIP car. The
            // timer then restarts at 0, and any time over 45 is dropped rather than carried over.
            _elapsedTimeWithoutCar += deltaTime;
            if (_elapsedTimeWithoutCar >= MarketConfigurationStaticModel.vipCarDelay)
            {
                _elapsedTimeWithoutCar = 0;
                SpawnCar();
            }
        }

        public void RemovePerson(string id)
        {
            _people.RemoveAll(person => person.GetModel().id == id);
        }

        private void SpawnCar()
        {
            // Ids keep counting across Init: the first car is VIP_0, with people VIP_0_0 and
            // VIP_0_1 for vipPeopleCount 2.
            var model = new CarModel { id = "VIP_" + _carsCount++, isVIP = true };
            for (int i = 0; i < MarketConfigurationStaticModel.vipPeopleCount; i++)
            {
                var person = _container.Instantiate<PeopleVIPController>(CreatePersonModel(model.id + "_" + i));
                model.peopleInside.Add(person);
                _people.Add(person);
            }

            CarVIPView view = _pool.Provide<CarVIPView>("CarVIPView");
            CarVIPController controller = _carFactory.Create(model, view);
            _carSystem.Add(controller);
            view.EnterParking();
        }

        private static PeopleModel CreatePersonModel(string id)
        {
            // The int Range excludes its max, so this is 0 or 1. Half the people get 5 gems and no
            // multiplier; the rest get a money multiplier of 2 and no gems.
            bool gems = UnityEngine.Random.Range(0, 2) == 0;
            return new PeopleModel
            {
                id = id,
                reward = gems ? PeopleModel.RewardType.Gems : PeopleModel.RewardType.Money,
                rewardVIPGems = gems ? MarketConfigurationStaticModel.vipGemsReward : 0,
                rewardVIPMoneyMultiplier = gems ? 0 : MarketConfigurationStaticModel.vipMoneyMultiplier,
            };
        }
    }
}
