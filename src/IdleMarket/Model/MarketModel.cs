/*
 * Runtime state of one market; MarketSystem fills it from a save, and SaveModel copies most of it
 * back.
 */
using System.Collections.Generic;
using Zaltanix.IdleMarket.Generators;

namespace Zaltanix.IdleMarket.Model
{
    public class MarketModel
    {
        public readonly Dictionary<string, GeneratorModel> zones = new Dictionary<string, GeneratorModel>();
        public bool readyToEvolve;
        public int evolution;
        public int customersServed;
        public Dictionary<string, int> statistics = new Dictionary<string, int>();
        public string currentQuest;
        public int finishVideoPowerUpTimestamp;
        public int videosWatchedForAdCampaign;
        public double money;

        /// <summary>
        /// Sums the production of built zones only. With the starting zones, FRUITS adds 10, the
        /// unbuilt BAKERY's 25 is left out and checkouts add 0, giving 10.
        /// </summary>
        public double TotalProductionPerMinute
        {
            get
            {
                double total = 0;
                foreach (var zone in zones.Values)
                {
                    if (zone.IsBuilt)
                    {
                        total += zone.production;
                    }
                }
                return total;
            }
        }
    }
}
