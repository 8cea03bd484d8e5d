using System.Collections.Generic;
using Zaltanix.Core.Analytics.Events;

namespace Zaltanix.Core.Analytics
{
    public class DesignEvent : IEvent
    {
        public string Name { get; }
        public float? Value { get; }
        public string[] Categories { get; }
        public Dictionary<string, string> Parameters { get; set; }

        public DesignEvent(string name, float? value, string[] categories)
        {
            Name = name;
            Value = value;
            Categories = categories;
        }
    }
}
