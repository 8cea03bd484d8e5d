using System.Collections.Generic;
using Zaltanix.Pathfinding;

namespace Zaltanix.UnitWalk
{
    /// <summary>
    /// Moves the registered walking units every frame and lets go of those that reached their target.
    /// </summary>
    public class UnitWalkSystem
    {
        private readonly List<UnitWalkController> _controllers = new List<UnitWalkController>();

        public void Initialize(float time)
        {
            _controllers.Clear();
        }

        public void Register(UnitWalkController controller)
        {
            if (!_controllers.Contains(controller))
            {
                _controllers.Add(controller);
            }
        }

        public void StartJob(float deltaTime)
        {
            foreach (var controller in _controllers)
            {
                controller.Tick(deltaTime, controller.transform);
            }
        }

        /// <summary>
        /// StartJob moves the units at once, so there is no running job to wait for.
        /// </summary>
        public void EndJob()
        {
        }

        public void ProcessEvents()
        {
            _controllers.RemoveAll(controller => controller.TargetReached);
        }

        public void Finish()
        {
            _controllers.Clear();
        }
    }
}
