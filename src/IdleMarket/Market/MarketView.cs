/*
 * Gives each MarketView its own EvolutionVisualsSetup, made with it.
 */
using Zaltanix.IdleMarket.Evolution;

namespace Zaltanix.IdleMarket.Market
{
    public class MarketView
    {
        public EvolutionVisualsSetup EvolutionVisualSetup { get; } = new EvolutionVisualsSetup();
    }
}
