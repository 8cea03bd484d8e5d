using Zaltanix.Messaging;

namespace Zaltanix.IdleMarket.Boosters
{
    public abstract class BoosterEvent : IMessageBusEvent
    {
        public BoosterType BoosterType { get; }

        protected BoosterEvent(BoosterType boosterType)
        {
            BoosterType = boosterType;
        }
    }

    public class BoosterStartedEvent : BoosterEvent
    {
        public BoosterStartedEvent(BoosterType boosterType) : base(boosterType)
        {
        }
    }

    public class BoosterDismissedEvent : BoosterEvent
    {
        public BoosterDismissedEvent(BoosterType boosterType) : base(boosterType)
        {
        }
    }

    public class BoosterFinishedEvent : BoosterEvent
    {
        public BoosterFinishedEvent(BoosterType boosterType) : base(boosterType)
        {
        }
    }
}
