namespace Zaltanix.Core.Analytics.Events
{
    public class MilestoneEvent : IEvent
    {
        public string id;
    }
}
