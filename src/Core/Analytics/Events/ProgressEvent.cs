namespace Zaltanix.Core.Analytics.Events
{
    public class ProgressEvent : IEvent
    {
        public enum EStatus
        {
            Start,
            Complete,
            Fail
        }

        public EStatus status;
        public string world;
        public string level;
        public string phase;
        public long score;

        public bool HasLevel => !string.IsNullOrEmpty(level);
        public bool HasPhase => !string.IsNullOrEmpty(phase);
    }
}
