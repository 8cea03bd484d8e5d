/*
 * Static, writable settings read by the people, VIP and video code.
 */
namespace Zaltanix.IdleMarket.Model
{
    /// <summary>
    /// Market-wide settings. Times are in seconds.
    /// </summary>
    public static class MarketConfigurationStaticModel
    {
        public static float maxTimeInWaitingZone = 20;
        public static float peopleWalkSpeed = 2;

        public static int videoWaitTime = 300;
        /// <summary>
        /// 4 * 60 * 60 is 14400 s, or 4 hours; the cap below is 43200 s, or 12 hours.
        /// </summary>
        public static int videoPowerUpDuration = 4 * 60 * 60;
        public static int maxVideoPowerUpDuration = 12 * 60 * 60;

        public static float vipCarDelay = 45;
        public static int vipPeopleCount = 2;
        public static int vipGemsReward = 5;
        public static float vipMoneyMultiplier = 2;
    }
}
