using System;
using System.Collections.Generic;

namespace Zaltanix.Messaging
{
    /// <summary>
    /// Calls the handlers subscribed to an event's type. A handler subscribed again is kept once,
    /// since systems subscribe anew each time the game initialises.
    /// </summary>
    public class MessageBus : IMessageBus
    {
        private readonly Dictionary<Type, List<Action<IMessageBusEvent>>> _handlers = new Dictionary<Type, List<Action<IMessageBusEvent>>>();

        public void Notify(IMessageBusEvent messageBusEvent)
        {
            if (_handlers.TryGetValue(messageBusEvent.GetType(), out var handlers))
            {
                foreach (var handler in handlers.ToArray())
                {
                    handler(messageBusEvent);
                }
            }
        }

        public void Subscribe<T>(Action<IMessageBusEvent> handler) where T : IMessageBusEvent
        {
            if (!_handlers.TryGetValue(typeof(T), out var handlers))
            {
                handlers = new List<Action<IMessageBusEvent>>();
                _handlers[typeof(T)] = handlers;
            }
            if (!handlers.Contains(handler))
            {
                handlers.Add(handler);
            }
        }
    }
}
