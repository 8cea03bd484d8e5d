using Zaltanix.Core.Analytics.Events;

namespace Zaltanix.Core.Game.Analytics.Events
{
    // Events that only the AppsFlyer provider names.
    public class LevelAchievedEvent : IEvent
    {
    }

    public class CompleteRegistrationEvent : IEvent
    {
    }

    public class TutorialCompletionEvent : IEvent
    {
    }

    public class CheckoutInitiatedEvent : IEvent
    {
    }

    public class RateEvent : IEvent
    {
    }

    public class AchievementUnlockedEvent : IEvent
    {
    }

    public class SocialShareEvent : IEvent
    {
    }

    public class SocialInviteEvent : IEvent
    {
    }

    public class LoginEvent : IEvent
    {
    }

    public class OpenedFromPushNotificationEvent : IEvent
    {
    }
}
