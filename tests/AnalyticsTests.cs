/*
 * Tests analytics from three sides: the log lines the editor provider writes for each event type,
 * the analytics controller pausing while the app is paused, and a SettingsHack kept across a scene
 * load taking the place of the installer's settings. Each test calls TestGame.Start, which resets
 * Engine, starts the market scenes and captures console output into TestGame.Log, so assertions
 * read what the game printed.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;
using Zaltanix.Core.Analytics;
using Zaltanix.Core.Analytics.Events;
using Zaltanix.Core.Game.Analytics.Events;
using Zaltanix.Core.Game.Analytics.Settings;
using Zenject;

public class AnalyticsTests
{
    [Fact]
    public void TheEditorProviderLogsEachEventType()
    {
        TestGame.Start();
        // Invariant culture makes "2.5" use a dot and 1234567 print as "1,234,567", whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var editor = new EditorAnalyticsProvider();

        // The two path parts come before the name, joined by "/". The parameters print as
        // "key:value" and the value goes on its own line, so this event writes three log lines.
        editor.SendEvent(new DesignEvent("Shown", 2.5f, new[] { "Boosters", "BUS" }) { Parameters = new Dictionary<string, string> { ["slot"] = "1" } });
        // With a null value and no path parts, only the name is logged and no value line follows.
        editor.SendEvent(new DesignEvent("Tap", null, null));
        // Source amounts are logged with "+" and Sink amounts (next event) with "-", each followed
        // by the item id and its type in brackets.
        editor.SendEvent(new ResourceEvent { OperationType = ResourceEvent.EType.Source, ResourceAmount = 5, ResourceType = "gems", ItemId = "vip", ItemType = "car" });
        editor.SendEvent(new ResourceEvent { OperationType = ResourceEvent.EType.Sink, ResourceAmount = 3, ResourceType = "gems", ItemId = "shop", ItemType = "upgrade" });
        editor.SendEvent(new ErrorEvent { Name = "Save", Message = "lost" });
        editor.SendEvent(new BusinessEvent { ItemId = "no_ad", ItemType = "iap", PriceString = "$1.99" });
        // Level and phase are appended to the world with "/". In the Start event below, which has
        // neither, only the world is written.
        editor.SendEvent(new ProgressEvent { status = ProgressEvent.EStatus.Complete, world = "market", level = "2", phase = "b", score = 1234567 });
        editor.SendEvent(new ProgressEvent { status = ProgressEvent.EStatus.Start, world = "market", score = 0 });
        editor.SendEvent(new MilestoneEvent { id = "first_bus" });

        // No logging case exists for LoginEvent, so SendEvent reports false.
        Assert.False(editor.SendEvent(new LoginEvent()));

        // Splitting on '\n' leaves an empty element after the final newline, so [^12..^1] takes
        // the last 11 lines. Because the login event was sent after the milestone, this also
        // checks that it wrote no line. The business line keeps a trailing space.
        Assert.Equal(new[]
        {
            "#Analytics#Design -> Boosters/BUS/Shown", "slot:1", "2.5",
            "#Analytics#Design -> Tap",
            "#Analytics#Resource -> +5 gems in vip (car)",
            "#Analytics#Resource -> -3 gems in shop (upgrade)",
            "Error: #Analytics#Error -> Save: lost",
            "#Analytics#Business -> Purchased no_ad (iap) for $1.99 ",
            "#Analytics#Progress -> Complete - market/2/b with score 1,234,567",
            "#Analytics#Progress -> Start - market with score 0",
            "#Analytics# Milestone -> first_bus",
        }, TestGame.Log.ToString().Split('\n')[^12..^1]);
    }

    [Fact]
    public void TheControllerPausesWhileTheGameIsInTheBackground()
    {
        // Resolving the provider interface gives the AnalyticsController, which is cast so the
        // test can read its GameAnalytics.
        var controller = (AnalyticsController)TestGame.Start().Resolve<IAnalyticsProvider>();

        // Pausing both pauses analytics and writes the "market_save" key to PlayerPrefs.
        Engine.ApplicationPause(true);
        Assert.True(controller.GameAnalytics.IsPaused);
        Assert.True(PlayerPrefs.HasKey("market_save"));
        Engine.ApplicationPause(false);
        Assert.False(controller.GameAnalytics.IsPaused);
    }

    [Fact]
    public void ASettingsHackLoadedBeforeTheSceneTakesPriorityOverTheInstallersSettings()
    {
        var container = TestGame.Start();
        // Before any hack exists, the container hands out the very instance held by the
        // installer's field.
        Assert.Same(Object.FindObjectOfType<DIAnalyticsControllerInstaller>().analyticsSettings, container.Resolve<AnalyticsSettings>());
        var hack = new GameObject("SettingsHack").AddComponent<SettingsHack>();
        hack.analyticsSettings = new AnalyticsSettings();
        // DontDestroyOnLoad keeps the hack alive through LoadScene, so the new scene's context can
        // find its settings.
        Object.DontDestroyOnLoad(hack);

        Engine.LoadScene(MarketScenes.Game);

        Assert.Same(hack.analyticsSettings, Object.FindObjectOfType<SceneContext>().Container.Resolve<AnalyticsSettings>());
    }
}
