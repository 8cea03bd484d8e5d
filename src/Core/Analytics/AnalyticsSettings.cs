using System;

namespace Zaltanix.Core.Analytics
{
    [Serializable]
    public class AnalyticsSettings
    {
    }
}
