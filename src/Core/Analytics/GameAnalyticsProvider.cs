using Zaltanix.Core.Analytics.Events;

namespace Zaltanix.Core.Analytics
{
    /// <summary>
    /// Plain stand-in for the GameAnalytics SDK, which can't be had here: it keeps whether its
    /// session is paused and sends nothing.
    /// </summary>
    public class GameAnalyticsProvider : IAnalyticsProvider
    {
        public bool IsPaused { get; private set; }

        public void Initialize()
        {
        }

        public void SetUserId(string userId)
        {
        }

        public void SetCurrencyCode(string currencyCode)
        {
        }

        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public bool SendEvent(IEvent analyticsEvent)
        {
            return false;
        }
    }
}
