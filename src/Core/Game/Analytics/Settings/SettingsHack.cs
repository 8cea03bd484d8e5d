using UnityEngine;
using Zaltanix.Core.Analytics;

namespace Zaltanix.Core.Game.Analytics.Settings
{
    /// <summary>
    /// Put in a scene, its analytics settings take priority over the installer's in the editor and
    /// in debug builds.
    /// </summary>
    public class SettingsHack : MonoBehaviour
    {
        public AnalyticsSettings analyticsSettings;
    }
}
