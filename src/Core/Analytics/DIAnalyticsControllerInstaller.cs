/*
 * Registers each analytics provider, the AppsFlyer settings asset and the controller with the
 * Zenject container as single shared instances. It chooses which AnalyticsSettings asset to bind
 * at install time.
 */
using Zenject;
using Zaltanix.Analytics.Settings;
using Zaltanix.Core.Game.Analytics.Settings;

namespace Zaltanix.Core.Analytics
{
    public class DIAnalyticsControllerInstaller : MonoInstaller
    {

        public AnalyticsSettings analyticsSettings;
		public AppsFlyerSettings appsFlyerSettings;

        public override void InstallBindings()
        {
            Container.Bind<GameAnalyticsProvider>().AsSingle();
            Container.Bind<FacebookAnalyticsProvider>().AsSingle();
            Container.Bind<AppsFlyerAnalyticsProvider>().AsSingle();
            Container.Bind<AppsFlyerSettings>().FromInstance(appsFlyerSettings).AsSingle();

            Container.Bind<EditorAnalyticsProvider>().AsSingle();

            // One AnalyticsController instance serves every interface it implements, so code
            // asking for IAnalyticsProvider gets the controller and its fan-out.
            Container.BindAllInterfaces<AnalyticsController>().To<AnalyticsController>().AsSingle();

            BindAnalyticsSettings();
        }

        void BindAnalyticsSettings()
        {
            // In the editor and in debug builds, a SettingsHack object in the scene overrides the
            // serialized asset. The early return keeps AnalyticsSettings from being bound twice.
            if (UnityEngine.Application.isEditor || global::Debug.isDebugBuild)
            {
                SettingsHack settingsHack = UnityEngine.GameObject.FindObjectOfType<SettingsHack>();
                if (settingsHack != null && settingsHack.analyticsSettings != null)
                {
                    Container.Bind<AnalyticsSettings>().FromInstance(settingsHack.analyticsSettings).AsSingle();
                    return;
                }
            }
            Container.Bind<AnalyticsSettings>().FromInstance(analyticsSettings).AsSingle();
        }

    }
}
