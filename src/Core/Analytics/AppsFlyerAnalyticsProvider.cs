/*
 * Implements the analytics provider contract for AppsFlyer, but every method body here is empty or
 * returns a constant. SendEvent reports false for any event, so AnalyticsController's combined
 * result never counts AppsFlyer as having sent anything. The constructor takes the settings and
 * the static model without assigning them, so the three properties keep whatever values are set on
 * them from outside. The typed Send helpers each return true.
 */
using Zaltanix.Analytics.Settings;
using Zaltanix.Core.Analytics.Events;
using Zaltanix.Core.Game.Analytics.Events;
using Zaltanix.Core.Game.Utils.ExtensionMethods;
using Zenject;
using zaltanix.corebase;

namespace Zaltanix.Core.Analytics
{
	public class AppsFlyerAnalyticsProvider : IAnalyticsProvider
	{
		public AppsFlyerSettings AppsFlyerSettings { get; set; }
		public AnalyticsSettings AnalyticsSettings { get; set; }
		public IGameStaticModel GameStaticModel { get; set; }

		public AppsFlyerAnalyticsProvider(AppsFlyerSettings appsFlyerSettings, AnalyticsSettings analyticsSettings, IGameStaticModel gameStaticModel)
		{
		}

		public void Initialize()
		{
		}
		
		/// <summary>
		/// With the Conditional attribute, calls to this method are compiled away unless
		/// DEVELOPMENT_BUILD is defined where the call is made. SetupAndroid and SetupiOS work the
		/// same way with UNITY_ANDROID and UNITY_IOS.
		/// </summary>
		[System.Diagnostics.Conditional("DEVELOPMENT_BUILD")]
		private void SetupDebug()
		{
		}
		
		[System.Diagnostics.Conditional("UNITY_ANDROID")]
		private void SetupAndroid()
		{
		}

		[System.Diagnostics.Conditional("UNITY_IOS")]
		private void SetupiOS()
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
		
		/// <summary>
		/// Returns false whatever the event is, null included.
		/// </summary>
		public bool SendEvent(IEvent analyticsEvent)
		{
			return false;
		}

		bool SendMilestoneEvent(MilestoneEvent milestoneEvent)
		{
			return true;
		}

		bool SendBusinessEvent(BusinessEvent businessEvent)
		{
			return true;
		}

		bool SendDesignEvent(DesignEvent designEvent)
		{
			return true;
		}

		bool SendResourceEvent(ResourceEvent resourceEvent)
		{
			return true;
		}

		bool SendLevelAchievedEvent(LevelAchievedEvent levelAchievedEvent)
		{
			return true;
		}

		bool SendCompleteRegistrationEvent(CompleteRegistrationEvent completeRegistrationEvent)
		{
			return true;
		}

		bool SendTutorialCompletionEvent(TutorialCompletionEvent tutorialCompletionEvent)
		{
			return true;
		}

		bool SendCheckoutInitiatedEvent(CheckoutInitiatedEvent checkoutInitiatedEvent)
		{
			return true;
		}

		bool SendRateEvent(RateEvent rateEvent)
		{
			return true;
		}

		bool SendAchievementUnlockedEvent(AchievementUnlockedEvent achievementUnlockedEvent)
		{
			return true;
		}

		bool SendSocialShareEvent(SocialShareEvent socialShareEvent)
		{
			return true;
		}

		bool SendSocialInviteEvent(SocialInviteEvent socialInviteEvent)
		{
			return true;
		}

		bool SendLoginEvent(LoginEvent loginEvent)
		{
			return true;
		}

		bool SendOpenedFromPushNotificationEvent(OpenedFromPushNotificationEvent openedFromPushNotificationEvent)
		{
			return true;
		}
	}
}
