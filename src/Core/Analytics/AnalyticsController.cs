/*
 * Hands each analytics call to the GameAnalytics, Facebook and AppsFlyer providers, or only to the
 * editor provider inside the Unity editor. It also pauses or resumes those three providers
 * whenever the message bus reports the app leaving or returning from background. The providers and
 * the bus are filled in by Zenject injection, so Initialize has to be called after injection
 * before the background handling starts. SetUserId and SetCurrencyCode have empty bodies.
 */
using Zenject;
using Game.Scripts.Events;
using Zaltanix.Messaging;
using Zaltanix.Core.Game.Utils.ExtensionMethods;
using Zaltanix.Core.Game.Analytics.Events;
using Zaltanix.Core.Analytics.Events;

namespace Zaltanix.Core.Analytics
{
    public class AnalyticsController : IAnalyticsProvider
    {
	    [Inject] public IMessageBus MessageBus { get; private set; }
    
	    [Inject] public GameAnalyticsProvider GameAnalytics { get; private set; }
	    [Inject] public FacebookAnalyticsProvider FacebookAnalytics { get; private set; }
	    [Inject] public AppsFlyerAnalyticsProvider AppsFlyerAnalytics { get; private set; }

        [Inject] private EditorAnalyticsProvider _editorAnalyticsProvider;
        [Inject] private AnalyticsSettings _analyticsSettings;

	    /// <summary>
	    /// Follows the app going to and returning from background; running it again subscribes nothing new.
	    /// </summary>
	    public virtual void Initialize()
	    {
		    MessageBus.Subscribe<GameGoesToBackgroundEvent>(OnGameGoesToBackground);
		    MessageBus.Subscribe<GameReturnsFromBackgroundEvent>(OnGameReturnsFromBackground);
	    }

	    public void SetUserId(string userId)
	    {
	    }

	    public void SetCurrencyCode(string currencyCode)
	    {
	    }

	    public void Pause()
	    {
		    // Pause and Resume reach all three providers in the same fixed order, and they do so
		    // in the editor as well, since neither method checks isEditor.
		    GameAnalytics.Pause();
		    FacebookAnalytics.Pause();
		    AppsFlyerAnalytics.Pause();
	    }

	    public virtual void Resume()
	    {
		    GameAnalytics.Resume();
		    FacebookAnalytics.Resume();
		    AppsFlyerAnalytics.Resume();
	    }

	    /// <summary>
	    /// Virtual so a subclass can replace it. In the editor the editor provider logs the event;
	    /// elsewhere it goes to GameAnalytics, Facebook and AppsFlyer. Returns whether one sent it.
	    /// </summary>
	    public virtual bool SendEvent(IEvent analyticsEvent)
	    {
		    if (UnityEngine.Application.isEditor)
		    {
			    return _editorAnalyticsProvider.SendEvent(analyticsEvent);
		    }

		    // The compound |= does not short-circuit, so Facebook and AppsFlyer still receive the
		    // event after GameAnalytics reports success. The result is true if any provider
		    // returns true: false, true, false gives true.
		    bool sent = GameAnalytics.SendEvent(analyticsEvent);
		    sent |= SendEventToFacebook(analyticsEvent);
		    sent |= SendEventToAppsFlyer(analyticsEvent);
		    return sent;
	    }

	    private bool TrySendMilestoneEvent(MilestoneEvent milestoneEvent)
	    {
		    return true;
	    }
        public bool SendEventToFacebook(IEvent analyticsEvent)
        {
            return FacebookAnalytics.SendEvent(analyticsEvent);
        }
        public bool SendEventToAppsFlyer(IEvent analyticsEvent)
        {
            return AppsFlyerAnalytics.SendEvent(analyticsEvent);
        }

	    /// <summary>
	    /// The bus event payload is ignored; only the fact that the app came back matters.
	    /// </summary>
	    private void OnGameReturnsFromBackground(IMessageBusEvent eventData)
	    {
		    Resume();
	    }

	    private void OnGameGoesToBackground(IMessageBusEvent eventData)
	    {
		    Pause();
	    }
    }
}
