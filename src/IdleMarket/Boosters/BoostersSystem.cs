using Zaltanix.IdleMarket.Boosters.Bus;
using Zaltanix.IdleMarket.Boosters.Checkouts;

namespace Zaltanix.IdleMarket.Boosters
{
    /// <summary>
    /// Runs the boosters and shows the bus offer when a bus can come. Accepting an offer
    /// (Bus.SpawnBus, Checkouts.Boost) is up to the caller.
    /// </summary>
    public class BoostersSystem
    {
        public BusBoosterSystem Bus { get; }

        public CheckoutsBoosterSystem Checkouts { get; }

        public BoostersSystem(BusBoosterSystem bus, CheckoutsBoosterSystem checkouts)
        {
            Bus = bus;
            Checkouts = checkouts;
        }

        public void Init()
        {
            Bus.Init();
            Checkouts.Init();
        }

        public void Tick(float deltaTime)
        {
            Bus.Tick(deltaTime);
            Checkouts.Tick(deltaTime);

            if (Bus.CanBecomeAvailable)
            {
                Bus.MakeAvailable();
            }
        }
    }
}
