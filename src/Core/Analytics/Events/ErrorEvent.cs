namespace Zaltanix.Core.Analytics.Events
{
    public class ErrorEvent : IEvent
    {
        public string Name { get; set; }
        public string Message { get; set; }
    }
}
