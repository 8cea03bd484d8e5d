/*
 * Fixed game data: booster settings by id, and the zone list that MarketSystem.Init copies into
 * each new market.
 */
using System.Collections.Generic;
using zaltanix.corebase;
using Zaltanix.IdleMarket.Generators;

namespace Zaltanix.IdleMarket.Model
{
    public class MarketGameStaticModel : IGameStaticModel
    {
        /// <summary>
        /// GetBooster finds only BUS and CHECKOUTS; any other id throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, BoosterStaticModel> _boosters = new Dictionary<string, BoosterStaticModel>
        {
            ["BUS"] = new BoosterStaticModel { min_delay = 20, max_delay = 40, show_time = 10, min_value = 5, max_value = 10 },
            ["CHECKOUTS"] = new BoosterStaticModel { min_delay = 30, max_delay = 60, duration = 15 },
        };

        /// <summary>
        /// IsBuilt here is the starting state. SaveModel.CreateInitialModel turns it into the built
        /// ids CHECKOUT_1 and FRUITS.
        /// </summary>
        public readonly List<GeneratorModel> zones = new List<GeneratorModel>
        {
            new GeneratorModel { id = "CHECKOUT_1", isCheckout = true, IsBuilt = true },
            new GeneratorModel { id = "CHECKOUT_2", isCheckout = true },
            new GeneratorModel { id = "FRUITS", production = 10, IsBuilt = true },
            new GeneratorModel { id = "BAKERY", production = 25 },
        };

        public BoosterStaticModel GetBooster(string id)
        {
            return _boosters[id];
        }
    }
}
