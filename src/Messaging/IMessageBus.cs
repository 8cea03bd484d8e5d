/*
 * Events keyed by type: handlers subscribe per event type T but receive the base IMessageBusEvent.
 */
using System;

namespace Zaltanix.Messaging
{
    public interface IMessageBus
    {
        void Notify(IMessageBusEvent messageBusEvent);
        void Subscribe<T>(Action<IMessageBusEvent> handler) where T : IMessageBusEvent;
    }
}
