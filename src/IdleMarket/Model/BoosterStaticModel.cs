using System;

namespace Zaltanix.IdleMarket.Model
{
    /// <summary>
    /// A booster's fixed data: seconds between boosts, how long an offer shows, the reward range
    /// (max excluded), and how long a boost lasts.
    /// </summary>
    [Serializable]
    public class BoosterStaticModel
    {
        public float min_delay;
        public float max_delay;
        public float show_time;
        public int min_value;
        public int max_value;
        public float duration;
    }
}
