/*
 * Tests the VIP car. It checks arrival, glow, the tap rules and the reward offered. ParkedCar
 * builds and parks a car with chosen passengers, so each Person reward setting can be traced to
 * the popup.
 */
using UnityEngine;
using Xunit;
using zaltanix.input;
using Zaltanix.IdleMarket.Cars;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.People;
using Zaltanix.IdleMarket.Pool;
using Zaltanix.IdleMarket.UI;
using Zaltanix.IdleMarket.VIP;
using Zenject;

public class VipTests
{
    [Fact]
    public void AVIPCarArrivesGlowsAndOffersItsRewardOnTheFirstAllowedTap()
    {
        var container = TestGame.Start();
        var popups = container.Resolve<UISystem>().Popups;
        var input = container.Resolve<FilteredInputModule>();

        // By 46 s a VIP car exists, but a tap while it is still driving opens no popup.
        MarketScenes.Wait(46);
        var car = GameObject.Find("CarVIPView");
        var glow = car.GetComponentsInChildren<ParticleSystem>(false)[0];
        TestGame.Tap("CarVIPView");
        Assert.Null(popups.Current);

        // Three seconds later it sits in the VIP slot and glows. An enabled input filter that
        // allows only PauseButton blocks the tap.
        MarketScenes.Wait(3);
        TestGame.AssertNear(container.Resolve<MarketSystem>().parkingController.VipSlot, car.transform.position);
        Assert.True(glow.isPlaying);
        input.isFilterEnabled = true;
        input.clickableObject = "PauseButton";
        TestGame.Tap("CarVIPView");
        Assert.Null(popups.Current);

        // With the filter off, the tap opens a popup and stops the glow. A second tap keeps the
        // same popup.
        input.isFilterEnabled = false;
        TestGame.Tap("CarVIPView");
        var popup = popups.Current;
        Assert.False(glow.isPlaying);
        Assert.True(popup.Gems > 0 || popup.MoneyMultiplier > 0);
        TestGame.Tap("CarVIPView");
        Assert.Same(popup, popups.Current);
    }

    [Fact]
    public void TheTapOffersTheGemsOfAllGemsPeopleElseTheMultiplierOfMoneyPeople()
    {
        var container = TestGame.Start();
        var popups = container.Resolve<UISystem>().Popups;

        // Gems 3 + 4 gives 7, even though a Money passenger is also on board.
        ParkedCar(container, Person(PeopleModel.RewardType.Gems, 3, 0), Person(PeopleModel.RewardType.Gems, 4, 0), Person(PeopleModel.RewardType.Money, 0, 2));
        TestGame.Tap("CarVIPView");
        Assert.Equal(7, popups.Current.Gems);

        // The first car is hidden so that Find reaches the new one. Here the multipliers 2 + 1.5
        // give 3.5, and the Gems passenger's 5 is not added.
        GameObject.Find("CarVIPView").SetActive(false);
        ParkedCar(container, Person(PeopleModel.RewardType.Gems, 0, 5), Person(PeopleModel.RewardType.Money, 0, 2), Person(PeopleModel.RewardType.MoneyFromMissingGems, 0, 1.5f));
        TestGame.Tap("CarVIPView");
        Assert.Equal(3.5f, popups.Current.MoneyMultiplier);
    }

    private static PeopleController Person(PeopleModel.RewardType reward, int gems, float moneyMultiplier)
    {
        return new PeopleController(new PeopleModel { reward = reward, rewardVIPGems = gems, rewardVIPMoneyMultiplier = moneyMultiplier });
    }

    /// <summary>
    /// A VIP car made as VIPSystem makes one, forced into its slot.
    /// </summary>
    private static CarVIPView ParkedCar(DiContainer container, params PeopleController[] people)
    {
        // The car model is flagged VIP and the view comes from the pool. The factory-built
        // controller is added to CarSystem, EnterParking sends the car toward the VIP slot, and
        // ForcePark puts it there at once.
        var model = new CarModel { isVIP = true };
        model.peopleInside.AddRange(people);
        var view = GameObject.Find("GameplayPool").GetComponent<GameObjectPool>().Provide<CarVIPView>("CarVIPView");
        container.Resolve<CarSystem>().Add(container.Resolve<CarVIPController.Factory>().Create(model, view));
        view.EnterParking();
        Assert.Equal(CarMovementView.Phase.TravelingToVipSlot, view.gameObject.GetComponent<CarMovementView>().TravelPhase);
        view.ForcePark();
        return view;
    }
}
