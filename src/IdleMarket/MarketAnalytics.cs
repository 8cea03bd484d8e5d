using Zenject;
using Zaltanix.Core.Analytics;

namespace Zaltanix.IdleMarket
{
    /// <summary>
    /// Starts the game's analytics. Which market events it reports is a plain stand-in: the boosters
    /// send their own.
    /// </summary>
    public class MarketAnalytics
    {
        [Inject] private IAnalyticsProvider _analytics;

        public void Initialize()
        {
            _analytics.Initialize();
        }

        public void SubscribeToEvents()
        {
        }
    }
}
