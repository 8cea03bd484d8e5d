/*
 * Makes normal shoppers through the DiContainer, so their injected fields are filled. It keeps
 * them in a list until DeleteAll returns their views to the pool and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Zaltanix.IdleMarket.Pool;

namespace Zaltanix.IdleMarket.People
{
    /// <summary>
    /// Creates the market's shoppers and removes them. What shoppers do inside the market is a plain
    /// stand-in: they stay at the entrance.
    /// </summary>
    public class PeopleSystem
    {
        [Inject] private DiContainer _container;
        [Inject(Id = "gameplay")] private GameObjectPool _pool;

        public Vector3 entrancePoint = new Vector3(0, 0, 10);

        private readonly List<PeopleController> _people = new List<PeopleController>();
        private int _peopleCount;

        public void Init()
        {
            // Ids restart at PEOPLE_0 after Init, while the list of shoppers is left as it was.
            _peopleCount = 0;
        }

        public void Tick(float deltaTime)
        {
        }

        public void ProcessDeletedPeople()
        {
        }

        public void DeleteAll()
        {
            foreach (var people in _people)
            {
                // A shopper whose StartFromBus never ran has no view; it is only dropped from the
                // list.
                if (people.View != null)
                {
                    people.View.ForceTargetReached();
                    _pool.unloadObject(people.View.gameObject);
                }
            }
            _people.Clear();
        }

        public PeopleController CreateNormalClient()
        {
            // Post-increment gives PEOPLE_0 first, then PEOPLE_1, and so on.
            var model = new PeopleModel { id = "PEOPLE_" + _peopleCount++, reward = PeopleModel.RewardType.Money };
            var people = _container.Instantiate<PeopleController>(model);
            _people.Add(people);
            return people;
        }
    }
}
