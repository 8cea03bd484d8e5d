/*
 * Tests startup and pausing. A new market starts running with the basic tutorial and two built
 * zones. The pause button freezes booster clocks and gameplay tweens until it is tapped again. Log
 * strings are matched exactly as the game writes them.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Zaltanix.IdleMarket;
using Zaltanix.IdleMarket.Boosters.Bus;
using Zaltanix.IdleMarket.Boosters.Checkouts;
using Zaltanix.IdleMarket.Tutorial;
using Zaltanix.IdleMarket.UI.Buttons;

public class StartTests
{
    [Fact]
    public void TheKernelStartsTheGameOnANewMarket()
    {
        var game = TestGame.Start().Resolve<GameplaySystem>();

        Assert.True(game.IsRunning);
        Assert.Equal(ETutorial.Basic, game.TutorialSystem.CurrentTutorial);
        // On a new market, CHECKOUT_1 and FRUITS are the only built zones, in that order.
        var built = game.GetMarketModel().zones.Values.Where(zone => zone.IsBuilt).Select(zone => zone.id);
        Assert.Equal(new[] { "CHECKOUT_1", "FRUITS" }, built);
        string log = TestGame.Log.ToString();
        Assert.Contains("callback=GameplaySystem", log);
        Assert.Contains("getSucPayIds excepiton", log);
        Assert.Contains("Kernel: TaskStartGame completed", log);
    }

    [Fact]
    public void ThePauseButtonStopsSystemsAndGameplayTweensUntilTappedAgain()
    {
        var container = TestGame.Start();
        var game = container.Resolve<GameplaySystem>();
        var checkouts = container.Resolve<CheckoutsBoosterSystem>();
        var bus = container.Resolve<BusBoosterSystem>();
        var button = GameObject.Find("PauseButton").GetComponent<MarketButton>();
        // A bus with a reward of 0 still drives, which gives a tween to watch.
        bus.SpawnBus(0);
        MarketScenes.Wait(0.5f);

        // While paused, the checkouts clock and the bus position stay unchanged for a second.
        button.onClick.Invoke();
        float clock = checkouts.ElapsedTimeSinceLastBoost;
        Vector3 busPosition = bus.FindView("BUS_0").transform.position;
        MarketScenes.Wait(1);

        Assert.False(game.IsRunning);
        Assert.Equal(clock, checkouts.ElapsedTimeSinceLastBoost);
        TestGame.AssertNear(busPosition, bus.FindView("BUS_0").transform.position);

        // The second tap resumes play. Within 0.5 s the clock moves on and the bus travels more
        // than one unit.
        button.onClick.Invoke();
        MarketScenes.Wait(0.5f);

        Assert.True(game.IsRunning);
        Assert.True(checkouts.ElapsedTimeSinceLastBoost > clock);
        Assert.True((bus.FindView("BUS_0").transform.position - busPosition).magnitude > 1);
    }
}
