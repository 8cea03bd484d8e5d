using Zaltanix.Core.Analytics.Events;

namespace Zaltanix.Core.Analytics
{
    public interface IAnalyticsProvider
    {
        void Initialize();
        void SetUserId(string userId);
        void SetCurrencyCode(string currencyCode);
        void Pause();
        void Resume();

        bool SendEvent(IEvent analyticsEvent);
    }
}
