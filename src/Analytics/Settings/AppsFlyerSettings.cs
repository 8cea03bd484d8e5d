using System;

namespace Zaltanix.Analytics.Settings
{
    [Serializable]
    public class AppsFlyerSettings
    {
    }
}
