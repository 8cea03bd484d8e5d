/*
 * Tests GameplaySystem flows: evolving a market into a new save, the cap on video power-ups,
 * purchase ids and ex-money, and ad results. Each test starts a fresh game and drives it through
 * the resolved systems and MarketScenes.Wait.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zaltanix.IdleMarket;
using Zaltanix.IdleMarket.PremiumResearch;
using Zaltanix.IdleMarket.Saves;
using Zaltanix.IdleMarket.UI.Buttons;
using Zaltanix.Messaging;

public class GameplayTests
{
    [Fact]
    public void AMarketReadyToEvolvePlaysTheAnimationAndRestartsFromANewSave()
    {
        var container = TestGame.Start();
        var game = container.Resolve<GameplaySystem>();
        SaveModel created = null;
        // The handler receives the base event type, so it casts to reach the newly created
        // SaveModel.
        container.Resolve<IMessageBus>().Subscribe<SaveSystem.SaveModelCreatedEvent>(e => created = ((SaveSystem.SaveModelCreatedEvent)e).SaveModel);
        var old = game.GetMarketModel();
        old.money = 500;
        old.customersServed = 7;
        old.evolution = 1;
        // Setting readyToEvolve is enough to trigger evolution within 0.05 s, and the sound
        // effects fade out while it runs.
        old.readyToEvolve = true;

        MarketScenes.Wait(0.05f);
        Assert.Contains("Audio: SFX volume to 0 over 1s", TestGame.Log.ToString());
        var market = game.GetMarketModel();
        Assert.NotSame(old, market);
        Assert.False(market.readyToEvolve);
        // The new model keeps evolution 1 and customersServed 7, resets money to 0 and counts
        // REACH_EVOLUTION once. The new save is also written to PlayerPrefs.
        Assert.Equal((1, 7, 0.0), (market.evolution, market.customersServed, market.money));
        Assert.Equal(1, market.statistics["REACH_EVOLUTION"]);
        Assert.Equal(1, created.evolution);
        Assert.Contains("\"evolution\":1", PlayerPrefs.GetString("market_save"));

        // After 3 s the sound comes back, the animation scene is gone, the camera bound is cleared
        // and the main menu shows. The pause button then stops the game.
        MarketScenes.Wait(3);
        Assert.Contains("Audio: SFX volume to 1 over 1s", TestGame.Log.ToString());
        Assert.Null(SceneManager.GetSceneByName(MarketScenes.EvolutionAnimation));
        Assert.Null(game.UiSystem.WorldCameraMovement.priorityBound1);
        Assert.Equal("MainMenu", game.UiSystem.CurrentMenu);
        GameObject.Find("PauseButton").GetComponent<MarketButton>().onClick.Invoke();
        Assert.False(game.IsRunning);
    }

    [Fact]
    public void VideoPowerUpsAddUpToTheirCap()
    {
        var container = TestGame.Start();
        var game = container.Resolve<GameplaySystem>();

        // Each video adds 4 h. The lower bound, one second less, allows for time passing between
        // calls.
        game.AddVideoPowerUp();
        Assert.InRange(game.GetVideoMultiplierTimeLeft(), 4 * 3600 - 1, 4 * 3600);
        Assert.Equal(1, game.GetMarketModel().videosWatchedForAdCampaign);
        for (int i = 0; i < 3; i++)
        {
            game.AddVideoPowerUp();
        }
        // Four videos total 12 h, where the default cap stops them.
        Assert.InRange(game.GetVideoMultiplierTimeLeft(), 12 * 3600 - 1, 12 * 3600);

        // With maxVideoPowerUp at 3600, one more video raises the time to 13 h.
        container.Resolve<PremiumResearchRuntimeModel>().maxVideoPowerUp = 3600;
        game.AddVideoPowerUp();
        Assert.InRange(game.GetVideoMultiplierTimeLeft(), 13 * 3600 - 1, 13 * 3600);
    }

    [Fact]
    public void PurchasesAddHoursOfProductionAndPayAnswersUnpaid()
    {
        var game = TestGame.Start().Resolve<GameplaySystem>();
        var market = game.GetMarketModel();
        game.UiSystem.ShowMainMenu(0);

        // Id "0" stores "no_ad" in PlayerPrefs. Id "1" adds 2400 (10*60*4). Id "2" adds 6000 more
        // (10*60*10) and closes the current menu.
        game.OnPaySuccess("0");
        Assert.Equal("no_ad", PlayerPrefs.GetString("no_ad"));
        game.OnPaySuccess("1");
        Assert.Equal(10 * 60 * 4, market.money);
        game.OnPaySuccess("2");
        Assert.Equal(10 * 60 * 14, market.money);
        Assert.Null(game.UiSystem.CurrentMenu);

        // The ids are split on commas: "1,2," applies 1 and 2 again, adding 8400 to reach 16800,
        // and the trailing empty entry adds nothing. An empty string adds nothing either.
        GameplaySystem.AddExMoney("1,2,");
        Assert.Equal(10 * 60 * 28, market.money);
        GameplaySystem.AddExMoney("");
        Assert.Equal(10 * 60 * 28, market.money);

        // Calling pay(1) writes a "pay ERROR" line to the log.
        GameplaySystem.pay(1);
        Assert.Contains("pay ERROR", TestGame.Log.ToString());
    }

    [Fact]
    public void AdResultsReachTheWaitingCallback()
    {
        var game = TestGame.Start().Resolve<GameplaySystem>();
        bool? shown = null;
        // Success passes true to the waiting callback and failure passes false.
        game.VideoSystem._onVideoShownAction = result => shown = result;

        game.OnShowAdSuccess("video");
        Assert.True(shown);
        game.OnShowAdFail("video");
        Assert.False(shown);
    }
}
