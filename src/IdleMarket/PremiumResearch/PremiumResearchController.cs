namespace Zaltanix.IdleMarket.PremiumResearch
{
    /// <summary>
    /// Plain stand-in for the premium research screen.
    /// </summary>
    public class PremiumResearchController
    {
        public void Initialize()
        {
        }

        public void RefreshAll()
        {
        }
    }
}
