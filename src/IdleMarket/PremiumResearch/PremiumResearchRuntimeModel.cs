namespace Zaltanix.IdleMarket.PremiumResearch
{
    public class PremiumResearchRuntimeModel
    {
        /// <summary>
        /// Seconds that research adds to the video power-up's cap.
        /// </summary>
        public int maxVideoPowerUp;
    }
}
