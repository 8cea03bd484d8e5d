using Zenject;
using Zaltanix.Messaging;
using Zaltanix.Core.Game.Utils.ExtensionMethods;
using Zaltanix.Core.Game.Analytics.Events;
using Zaltanix.Core.Analytics.Events;

namespace Zaltanix.Core.Analytics
{
    /// <summary>
    /// Zenject binds this to every interface it implements, so IAnalyticsProvider consumers such as
    /// the booster systems get this shared instance.
    /// </summary>
    public class AnalyticsController : IAnalyticsProvider
    {
	    [Inject] public IMessageBus MessageBus { get; private set; }
    
	    [Inject] public GameAnalyticsProvider GameAnalytics { get; private set; }
	    [Inject] public FacebookAnalyticsProvider FacebookAnalytics { get; private set; }
	    [Inject] public AppsFlyerAnalyticsProvider AppsFlyerAnalytics { get; private set; }

        [Inject] private EditorAnalyticsProvider _editorAnalyticsProvider;
        [Inject] private AnalyticsSettings _analyticsSettings;

	    public virtual void Initialize()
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

	    public virtual void Resume()
	    {
	    }

	    /// <summary>
	    /// Virtual so a subclass can replace it. This base version reports every event as not sent.
	    /// </summary>
	    public virtual bool SendEvent(IEvent analyticsEvent)
	    {
		    return false;
	    }

	    private bool TrySendMilestoneEvent(MilestoneEvent milestoneEvent)
	    {
		    return true;
	    }
        public bool SendEventToFacebook(IEvent analyticsEvent)
        {
            return false;
        }
        public bool SendEventToAppsFlyer(IEvent analyticsEvent)
        {
            return false;
        }

	    /// <summary>
	    /// Resume is virtual, so a subclass override runs here.
	    /// </summary>
	    private void OnGameReturnsFromBackground(IMessageBusEvent eventData)
	    {
		    Resume();
	    }

	    private void OnGameGoesToBackground(IMessageBusEvent eventData)
	    {
	    }
    }
}
