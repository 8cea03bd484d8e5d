namespace Zaltanix.Core.Analytics.Events
{
    public class BusinessEvent : IEvent
    {
        public string ItemId { get; set; }
        public string ItemType { get; set; }
        public string PriceString { get; set; }
    }
}
