namespace Zaltanix.Core.Analytics.Events
{
    public class ResourceEvent : IEvent
    {
        public enum EType
        {
            Source,
            Sink
        }

        public EType OperationType { get; set; }
        public float ResourceAmount { get; set; }
        public string ResourceType { get; set; }
        public string ItemId { get; set; }
        public string ItemType { get; set; }
    }
}
