/*
 * Serializable snapshot of a market, built either from the static zone list for a new game or from
 * a running MarketModel. Zones are stored only as the ids of built ones, which MarketSystem.Init
 * turns back into IsBuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.IdleMarket.Model;

namespace Zaltanix.IdleMarket.Saves
{
    [Serializable]
    public class SaveModel
    {
        public int evolution;
        public int customersServed;
        public Dictionary<string, int> statistics = new Dictionary<string, int>();
        public string currentQuest;
        public int finishVideoPowerUpTimestamp;
        public double money;
        public List<string> builtZones = new List<string>();

        public static SaveModel CreateInitialModel(MarketGameStaticModel staticModel)
        {
            // Everything but the built zones keeps its default: money 0, evolution 0, no quest.
            return new SaveModel { builtZones = BuiltZoneIds(staticModel.zones) };
        }

        public static SaveModel CreateFromMarket(MarketModel market)
        {
            // readyToEvolve and videosWatchedForAdCampaign are not copied, and statistics is the
            // market's own dictionary, not a copy.
            return new SaveModel
            {
                evolution = market.evolution,
                customersServed = market.customersServed,
                statistics = market.statistics,
                currentQuest = market.currentQuest,
                finishVideoPowerUpTimestamp = market.finishVideoPowerUpTimestamp,
                money = market.money,
                builtZones = BuiltZoneIds(market.zones.Values),
            };
        }

        private static List<string> BuiltZoneIds(IEnumerable<GeneratorModel> zones)
        {
            return zones.Where(zone => zone.IsBuilt).Select(zone => zone.id).ToList();
        }
    }
}
