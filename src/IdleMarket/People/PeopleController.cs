/*
 * One shopper: it wraps its PeopleModel and, once StartFromBus runs, a pooled walking view that
 * heads for PeopleSystem.entrancePoint and is moved by UnitWalkSystem. Its injected fields are
 * filled only when it is created through the DiContainer, as PeopleSystem and VIPSystem do.
 */
using UnityEngine;
using Zenject;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.Pool;
using Zaltanix.Pathfinding;
using Zaltanix.UnitWalk;

namespace Zaltanix.IdleMarket.People
{
    /// <summary>
    /// A shopper. Its view, a walking unit from the "gameplay" pool, is taken when it appears.
    /// </summary>
    public class PeopleController
    {
        [Inject(Id = "gameplay")] private GameObjectPool _pool;
        [Inject] private UnitWalkSystem _unitWalkSystem;
        [Inject] private PeopleSystem _peopleSystem;

        private readonly PeopleModel _model;

        public UnitWalkController View { get; private set; }

        public PeopleController(PeopleModel model)
        {
            _model = model;
        }

        public PeopleModel GetModel()
        {
            return _model;
        }

        public void SetExtraTimeInWaitingZone(float time)
        {
            _model.extraTimeInWaitingZone = time;
        }

        public void StartFromBus(Vector3 point)
        {
            // Provide may return a view used before, so position and speed are set again and Reset
            // is called before the path starts. Registering comes last, once the view is ready.
            View = _pool.Provide<UnitWalkController>("People");
            View.transform.position = point;
            View.speedForPath = MarketConfigurationStaticModel.peopleWalkSpeed;
            View.Reset();
            View.StartPathCalculation(point, _peopleSystem.entrancePoint);
            _unitWalkSystem.Register(View);
        }
    }
}
