using Zaltanix.Core.Analytics.Events;

namespace Zaltanix.Core.Analytics
{
    /// <summary>
    /// Plain stand-in for the Facebook SDK, which can't be had here: it sends nothing.
    /// </summary>
    public class FacebookAnalyticsProvider : IAnalyticsProvider
    {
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
        }

        public void Resume()
        {
        }

        public bool SendEvent(IEvent analyticsEvent)
        {
            return false;
        }
    }
}
