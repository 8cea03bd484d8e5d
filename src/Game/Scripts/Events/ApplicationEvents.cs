using Zaltanix.Messaging;

namespace Game.Scripts.Events
{
    public class GameGoesToBackgroundEvent : IMessageBusEvent
    {
    }

    public class GameReturnsFromBackgroundEvent : IMessageBusEvent
    {
    }
}
