namespace Zaltanix.Core.Analytics.Events
{
    public interface IEvent
    {
    }
}
