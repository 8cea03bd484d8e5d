using System;
using Zaltanix.IdleMarket.Boosters.Bus;
using Zaltanix.IdleMarket.VIP;

namespace Zaltanix.IdleMarket.Evolution
{
    /// <summary>
    /// The vehicles' meshes for an evolution; a mesh left empty keeps the one the vehicle has.
    /// </summary>
    [Serializable]
    public class EvolutionVisualsSetup
    {
        public BusBoosterView.Visuals BusVisuals;
        public CarVIPView.Visuals VIPVisuals;
    }
}
