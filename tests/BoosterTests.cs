/*
 * Tests the bus and checkouts boosters in a running market. It checks when the bus arrives,
 * unloads and returns to the pool, when the bus offer appears and is dismissed, and how checkout
 * queues decide which booster may run. MarketScenes.Wait advances the simulation by the given
 * seconds, so the numbers below are elapsed game time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Zaltanix.IdleMarket.Boosters;
using Zaltanix.IdleMarket.Boosters.Bus;
using Zaltanix.IdleMarket.Boosters.Checkouts;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.People;
using Zaltanix.Messaging;
using Zaltanix.Pathfinding;

public class BoosterTests
{
    [Fact]
    public void ABusDrivesInUnloadsItsShoppersAndGoesBackToThePool()
    {
        var container = TestGame.Start();
        var bus = container.Resolve<BusBoosterSystem>();
        var market = container.Resolve<MarketSystem>();
        bool finished = false;
        container.Resolve<IMessageBus>().Subscribe<BoosterFinishedEvent>(e => finished = true);
        var pool = GameObject.Find("GameplayPool");
        // Only active children are counted, so pooled, inactive shoppers are not included.
        int Shoppers() => pool.GetComponentsInChildren<UnitWalkController>(false).Length;

        // A reward of 5 means five shoppers leave the bus. The first view is named "BUS_0".
        bus.SpawnBus(5);
        BusBoosterView view = bus.FindView("BUS_0");
        TestGame.AssertNear(market.parkingController.CarSpawnPoint, view.transform.position);

        // After 4.2 s the bus stands at the stop and the horn has played.
        MarketScenes.Wait(4.2f);
        TestGame.AssertNear(market.parkingController.BusStop, view.transform.position);
        Assert.Contains("Audio: play bus_horn", TestGame.Log.ToString());
        // Shoppers step off one at a time: four are out at 6.6 s and the fifth by 6.8 s.
        MarketScenes.Wait(2.4f);
        Assert.Equal(4, Shoppers());
        MarketScenes.Wait(0.2f);
        Assert.Equal(5, Shoppers());
        Assert.True(bus.IsBoosterActive);

        // At 12.3 s the booster has finished, its view is deactivated and its model removed.
        MarketScenes.Wait(5.5f);
        Assert.True(finished);
        Assert.False(bus.IsBoosterActive);
        Assert.False(view.gameObject.activeSelf);
        Assert.Null(bus.FindModel("BUS_0"));

        // After 8 more seconds, every active shopper is back at the entrance.
        MarketScenes.Wait(8);
        foreach (var shopper in pool.GetComponentsInChildren<UnitWalkController>(false))
        {
            TestGame.AssertNear(market.PeopleSystem.entrancePoint, shopper.transform.position);
        }

        // The next bus is named "BUS_1" but reuses the same pooled view object.
        bus.SpawnBus(1);
        Assert.Same(view, bus.FindView("BUS_1"));
    }

    [Fact]
    public void TheBusOfferShowsAfterItsDelayAndIsDismissedAfterItsShowTime()
    {
        var container = TestGame.Start();
        var bus = container.Resolve<BusBoosterSystem>();
        bool dismissed = false;
        container.Resolve<IMessageBus>().Subscribe<BoosterDismissedEvent>(e => dismissed = true);

        // The offer appears between 19.9 s and 20.1 s, and showing it logs a Design "Shown" event.
        MarketScenes.Wait(19.9f);
        Assert.False(bus.IsBoosterAvailable);
        MarketScenes.Wait(0.2f);
        Assert.True(bus.IsBoosterAvailable);
        Assert.Contains("#Analytics#Design -> Boosters/BUS/Shown", TestGame.Log.ToString());

        // Ten seconds later it is dismissed, which logs "Dismissed" and draws a new delay between
        // 20 and 40.
        MarketScenes.Wait(10);
        Assert.True(dismissed);
        Assert.False(bus.IsBoosterAvailable);
        Assert.Contains("#Analytics#Design -> Boosters/BUS/Dismissed", TestGame.Log.ToString());
        Assert.InRange(bus.DelayBetweenBuses, 20, 40);

        // A spawn resets both counters, and a second later they still read 0 and 10.
        bus.MakeAvailable();
        bus.SpawnBus(bus.CalculateRandomRewardAmount());
        MarketScenes.Wait(1);
        Assert.Equal(0, bus.ElapsedTimeSinceLastSpawn);
        Assert.Equal(10, bus.BoosterAvailableRemainingTime);
    }

    [Fact]
    public void BusAndCheckoutsBoostersFollowTheCheckoutQueues()
    {
        var container = TestGame.Start();
        var bus = container.Resolve<BusBoosterSystem>();
        var checkouts = container.Resolve<CheckoutsBoosterSystem>();
        var market = container.Resolve<MarketSystem>();
        var checkout = market.GetModel().zones["CHECKOUT_1"];
        // Tick advances each booster's clock directly. With empty queues the bus may spawn, but
        // checkouts may not boost.
        bus.Tick(20);
        checkouts.Tick(30);

        Assert.True(bus.CanSpawnBus);
        Assert.False(checkouts.CanBoost);

        // Only the queue length matters here, so four null entries are enough. Four waiting
        // customers block the bus and allow a checkouts boost.
        checkout.queueCheckout.AddRange(new PeopleController[4]);
        Assert.False(bus.CanSpawnBus);
        Assert.True(checkouts.CanBoost);

        // The boost marks only CHECKOUT_1, lasts about 15 s (still on at 14.9 s, off at 15.1 s)
        // and draws a new delay between 30 and 60.
        checkouts.Boost();
        Assert.False(checkouts.CanBoost);
        Assert.InRange(checkouts.DelayBetweenBoosts, 30, 60);
        Assert.Equal(new[] { "CHECKOUT_1" }, market.GetModel().zones.Keys.Where(id => market.FindController(id).IsBoosted));
        MarketScenes.Wait(14.9f);
        Assert.True(market.FindController("CHECKOUT_1").IsBoosted);
        MarketScenes.Wait(0.2f);
        Assert.False(market.FindController("CHECKOUT_1").IsBoosted);

        // Even with the checkout unbuilt and its queue empty, the bus still cannot spawn.
        checkout.IsBuilt = false;
        checkout.queueCheckout.Clear();
        Assert.False(bus.CanSpawnBus);
    }
}
