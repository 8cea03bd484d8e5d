/*
 * Drives the market game scene. It wires the injected subsystems together, loads the saved market,
 * and once decorations finish loading it starts the tick loop, tutorials and any pending purchase
 * grants. While running and initialized, Update advances unit walking, selection, market, people,
 * VIP, cars, checkouts, vans, UI, boosters and audio in a fixed order each frame. When the market
 * model reports readyToEvolve, it plays an additive evolution scene, saves a fresh model that
 * carries selected progress, and re-runs Init. It also computes video power-up timers against
 * server time and handles ad and payment results, using Android Java calls for payments.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;
using Zaltanix.IdleMarket.UI;
using Zaltanix.IdleMarket.UI.Buttons;
using System.Collections;
using Zaltanix.Core.Game.Audio;
using System.Collections.Generic;
using zaltanix.corebase.user;
using zaltanix.video;
using zaltanix.kernel;
using zaltanix.coreserver.controllers;
using Game.Scripts.Events;
using Zaltanix.IdleMarket.Checkout;
using Zaltanix.IdleMarket.Evolution;
using Zaltanix.IdleMarket.Selection;
using Zaltanix.IdleMarket.Tutorial;
using Zaltanix.Messaging;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.IdleMarket.Parking.MoneyVans;
using Zaltanix.IdleMarket.PathFinding;
using Zaltanix.IdleMarket.Boosters;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.People;
using Zaltanix.IdleMarket.Pool;
using Zaltanix.IdleMarket.PremiumResearch;
using Zaltanix.IdleMarket.Cars;
using Zaltanix.IdleMarket.Saves;
using Zaltanix.IdleMarket.Quests;
using Zaltanix.IdleMarket.VIP;
using Zaltanix.UnitWalk;

namespace Zaltanix.IdleMarket
{
    public class GameplaySystem : MonoBehaviour
    {
        [Inject]
        public IMessageBus MessageBus
        {
            get;
            private set;
        }

        [Inject] private ServerTimeController _serverTimeController;

        [Inject] private PremiumResearchRuntimeModel _premiumResearchRuntimeModel;

        [Inject]
        public MarketSystem MarketSystem
        {
            get;
            private set;
        }

        [Inject]
        public UISystem UiSystem
        {
            get;
            private set;
        }

        [Inject] private MarketGameStaticModel _gameStaticModel;


        [Inject] private PeopleSystem _peopleSystem;

        [Inject]
        public MoneyVanSystem MoneyVanSystem
        {
            get;
            private set;
        }

        [Inject]
        private AudioSystem _audioSystem;

        [Inject]
        public TutorialSystem TutorialSystem
        {
            get;
            private set;
        }

        [Inject]
        private VIPSystem _peopleVIPSystem;

        [Inject(Id = "gameplay")]
        private GameObjectPool _gameplayPool;

        public MarketButton _pauseButton;

        [Inject]
        private DiContainer _container;

        [Inject]
        private SelectSystem _selectSystem;

        [Inject]
        private CheckoutSystem _checkoutSystem;

        [Inject]
        private SaveSystem _saveSystem;

        [Inject]
        private CarSystem _carSystem;

        [Inject]
        private PathFindingSystem _pathFindingSystem;

        [Inject]
        private PremiumResearchController _premiumResearchController;

        [Inject]
        public BoostersSystem BoostersSystem;

        [Inject]
        private KernelSettings _kernelSettings;

        [Inject(Id = "localplayer")]
        protected UserModel _userModel;

        [Inject]
        public VideoAdSystem VideoSystem { get; private set; }

        [Inject]
        private QuestController _questController;

        [Inject]
        private MarketAnalytics _marketAnalytics;

        [Inject]
        private UnitWalkSystem _unitWalkSystem;

        /// <summary>
        /// Set in Awake. The static AddExMoney reads MarketSystem through it, so it needs a
        /// GameplaySystem that has already awoken.
        /// </summary>
        public static GameplaySystem instance;

        public MarketModel GetMarketModel()
        {
            return MarketSystem.GetModel();
        }

        public bool IsRunning
        {
            get;
            private set;
        }

        /// <summary>
        /// True only from the end of OnVisualDataLoadFinish until an evolution starts. Update does
        /// nothing while it is false.
        /// </summary>
        private bool _isInitialized;

        /// <summary>
        /// Stops the Update loop and pauses every DOTween tween with the id "Gameplay". Resume
        /// reverses both.
        /// </summary>
        public void Pause()
        {
            IsRunning = false;
            DOTween.Pause("Gameplay");
        }

        public void Resume()
        {
            IsRunning = true;
            DOTween.Play("Gameplay");
        }

        private void OnPauseButtonClicked()
        {
            if (IsRunning)
            {
                Pause();
            } else
            {
                Resume();
            }
        }

        /// <summary>
        /// Held from Init until OnVisualDataLoadFinish invokes it, then cleared so it fires at most
        /// once per Init.
        /// </summary>
        Action _onCompleteInit;

        /// <summary>
        /// Init finishes asynchronously: it ends by requesting decorations, and the rest of startup
        /// (resuming, tutorials, invoking onComplete) happens in OnVisualDataLoadFinish.
        /// OnChangeEvolutionVisuals also calls it again with no callback.
        /// </summary>
        public void Init(Action onComplete = null)
        {
            _onCompleteInit = onComplete;
            _unitWalkSystem.Initialize(Time.time);
            // Removing before adding keeps a single listener when Init runs again after an
            // evolution.
            _pauseButton.onClick.RemoveListener(OnPauseButtonClicked);
            _pauseButton.onClick.AddListener(OnPauseButtonClicked);
            // Caps rendering at 60 frames per second and preallocates DOTween room for 500 tweens
            // and 350 sequences.
            Application.targetFrameRate = 60;
            DOTween.SetTweensCapacity(500, 350);
 
            _gameplayPool.Init();
            // The save system gets a back-reference to this component before it initializes and
            // subscribes; analytics and market subscriptions are also made before the saved model
            // is loaded.
            _saveSystem.gameplaySystem = this;
            _saveSystem.Initialize();
            _saveSystem.SubscribeToEvents();
            _marketAnalytics.Initialize();
            _marketAnalytics.SubscribeToEvents();
            MarketSystem.SubscribeToEvents();

            // The loaded model seeds MarketSystem. The people, VIP, booster, selection,
            // path-finding and research systems are initialized after it.
            var savedModel = _saveSystem.LoadMarketModel();

            MarketSystem.Init(savedModel);
            _peopleSystem.Init();
            _peopleVIPSystem.Init();
            BoostersSystem.Init();
            _selectSystem.Init();
            _pathFindingSystem.Init();
            _premiumResearchController.Initialize();
            // Startup continues in OnVisualDataLoadFinish once decorations are refreshed.
            MarketSystem.RefreshDecorations(OnVisualDataLoadFinish);
        }

        [Serializable]
        class ZoneEntry
        {
            public string name;
            public GeneratorControllerBase controller;
        }

        Dictionary<string, GeneratorControllerBase> _generatorControllers = new Dictionary<string, GeneratorControllerBase>();

        /// <summary>
        /// Second half of startup: it builds generator controllers and visuals, path finding, UI,
        /// research and money vans, then resumes ticking and marks initialization done before
        /// tutorials run.
        /// </summary>
        void OnVisualDataLoadFinish()
        {
            MarketSystem.RefreshGeneratorControllers();
            MarketSystem.RefreshMarketVisuals();
            _pathFindingSystem.Manage();
            UiSystem.Initialize();

            _premiumResearchController.RefreshAll();

            MoneyVanSystem.Initialize();

            Resume();
            _isInitialized = true;

            // After syncing with the server, at most one tutorial starts. It is the first in this
            // chain whose ShouldStartTutorial is true, so Basic wins over UpgradeShop, and so on
            // down to Evolution.
            TutorialSystem.SyncWithServer();
            TutorialSystem.CompleteFinishedTutorials();

            if (TutorialSystem.ShouldStartTutorial(ETutorial.Basic))
            {
                TutorialSystem.StartTutorial(ETutorial.Basic);
            } else if (TutorialSystem.ShouldStartTutorial(ETutorial.UpgradeShop))
            {
                TutorialSystem.StartTutorial(ETutorial.UpgradeShop);
            } else if (TutorialSystem.ShouldStartTutorial(ETutorial.UpgradeParking))
            {
                TutorialSystem.StartTutorial(ETutorial.UpgradeParking);
            } else if (TutorialSystem.ShouldStartTutorial(ETutorial.UpgradeCheckout))
            {
                TutorialSystem.StartTutorial(ETutorial.UpgradeCheckout);
            } else if (TutorialSystem.ShouldStartTutorial(ETutorial.MoneyVans))
            {
                TutorialSystem.StartTutorial(ETutorial.MoneyVans);
            } else if (TutorialSystem.ShouldStartTutorial(ETutorial.BuildBackery))
            {
                TutorialSystem.StartTutorial(ETutorial.BuildBackery);
            } else if (TutorialSystem.ShouldStartTutorial(ETutorial.Evolution))
            {
                TutorialSystem.StartTutorial(ETutorial.Evolution);
            }

            // Fires after the tutorial choice. TaskStartGame completes its task from this
            // callback.
            _onCompleteInit?.Invoke();
            _onCompleteInit = null;

            try
            {
                // Calls the Java method getSucPayIds on the current Android activity and hands the
                // returned comma-separated id list to AddExMoney. Any exception is caught and only
                // logged, including one thrown while AddExMoney parses ids.
                AddExMoney(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<string>("getSucPayIds"));
            } catch (Exception)
            {
                Debug.Log("getSucPayIds excepiton");
            }
        }

        void Update()
        {
            if (!IsRunning)
            {
                return;
            }

            if (!_isInitialized)
            {
                return;
            }

            // The previous frame's walk job is finished and its events processed before a new job
            // starts with this frame's delta. The systems below therefore tick between two jobs.
            _unitWalkSystem.EndJob();
            _unitWalkSystem.ProcessEvents();

            var deltaTime = Time.deltaTime;
            _unitWalkSystem.StartJob(Time.deltaTime);

            _selectSystem.Tick(deltaTime);
            MarketSystem.Tick(deltaTime);
            _peopleSystem.Tick(deltaTime);
            _peopleVIPSystem.Tick(deltaTime);
            _carSystem.Tick(deltaTime);
            _checkoutSystem.PlacePeopleOnCheckouts();
            MoneyVanSystem.Tick(Time.deltaTime);

            // Deletions are processed after all ticks, so people and cars removed during this
            // frame are cleaned up in one pass.
            _peopleSystem.ProcessDeletedPeople();
            _carSystem.ProcessDeletedCars();

            // Clearing _isInitialized stops ticking from the next frame; the UI, booster and audio
            // ticks below still run this frame. The Init re-run from OnChangeEvolutionVisuals sets
            // it true again when it completes.
            if (MarketSystem.GetModel().readyToEvolve)
            {
                _isInitialized = false;
                EvolveMarket();
            }

            UiSystem.Tick(deltaTime);
            BoostersSystem.Tick(deltaTime);
            _audioSystem.UpdateSystem(deltaTime);
        }

        /// <summary>
        /// Unity passes true when the app goes to the background and false when it returns. Each
        /// case publishes the matching event on the message bus.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (!pause)
            {
                MessageBus.Notify(new GameReturnsFromBackgroundEvent());
            }else
            {
                MessageBus.Notify(new GameGoesToBackgroundEvent());
            }
        }

        void Awake()
        {
            // The last GameplaySystem to wake becomes the static instance.
            instance=this;
            Debug.Log("callback=" + gameObject.name);
        }

        /// <summary>
        /// Hides the open menu, then hands off to a coroutine because the evolution scene loads
        /// asynchronously.
        /// </summary>
        void EvolveMarket()
        {
            UiSystem.HideCurrentMenu();
            StartCoroutine(PlayEvolutionAnimation());

        }

        IEnumerator PlayEvolutionAnimation()
        {
            // SFX volume is set to zero unless muted. OnEvolutionAnimationFinished sets it back to
            // 1 under the same check.
            if (!_audioSystem.IsMute(AudioSystem.ECategory.SFX))
            {
                _audioSystem.SetVolume(AudioSystem.ECategory.SFX,0,1);
            }
                AsyncOperation asyncLoad = SceneManager.LoadSceneAsync("Market - Evolution Animation", UnityEngine.SceneManagement.LoadSceneMode.Additive);
            // Yields each frame until the additive scene finishes loading.
            while (!asyncLoad.isDone)
            {
                yield return asyncLoad.progress;
            }

            EvolutionAnimationController evolutionAnimationController = FindObjectOfType<EvolutionAnimationController>();

            // If the loaded scene has no controller, the coroutine stops here, so neither the
            // market reset nor the finish callback runs.
            if (evolutionAnimationController == null)
            {
                yield break;
            }

            // The animation starts first and the market reset below runs in the same frame, so the
            // rebuild happens while the animation plays. OnEvolutionAnimationFinished is the
            // completion callback.
            evolutionAnimationController.StartAnimation(MarketSystem, MarketSystem.GetModel().evolution, null, OnEvolutionAnimationFinished);

            OnChangeEvolutionVisuals();
        }

        /// <summary>
        /// Tears down live cars, people and generators. It then saves a fresh initial model that
        /// keeps only evolution, customers served, statistics, current quest and the video power-up
        /// end time, and re-runs Init.
        /// </summary>
        void OnChangeEvolutionVisuals()
        {
            Debug.Log("Evolution changing visuals");

            _carSystem.DeleteAll();
            _peopleSystem.DeleteAll();
            MarketSystem.DeleteAllGenerators();

            // Records the evolution reached while the old model is still current.
            MarketSystem.SetStatistic("REACH_EVOLUTION", MarketSystem.GetModel().evolution);

            SaveModel saveModel = SaveModel.CreateInitialModel(_gameStaticModel);
            saveModel.evolution = MarketSystem.GetModel().evolution;
            saveModel.customersServed = MarketSystem.GetModel().customersServed;
            saveModel.statistics = MarketSystem.GetModel().statistics;
            saveModel.currentQuest = MarketSystem.GetModel().currentQuest;
            saveModel.finishVideoPowerUpTimestamp = MarketSystem.GetModel().finishVideoPowerUpTimestamp;

            _saveSystem.Save(saveModel, showFeedback: false);
            // Published after saving, so listeners get the new model before Init rebuilds the
            // market.
            MessageBus.Notify(new SaveSystem.SaveModelCreatedEvent(saveModel));
            Init();
        }

        /// <summary>
        /// Restores SFX, unloads the animation scene and rebinds camera bounds to objects named
        /// cameraBound1 and cameraBound2. A missing object sets its bound to null rather than
        /// keeping the old transform.
        /// </summary>
        void OnEvolutionAnimationFinished()
        {
            if (!_audioSystem.IsMute(AudioSystem.ECategory.SFX))
            {
                _audioSystem.SetVolume(AudioSystem.ECategory.SFX, 1, 1);
            }

            Debug.Log("Evolution finished");
            SceneManager.UnloadSceneAsync("Market - Evolution Animation");

            GameObject newPriorityBound1 = GameObject.Find("cameraBound1");
            GameObject newPriorityBound2 = GameObject.Find("cameraBound2");

            if (newPriorityBound1 != null)
            {
                UiSystem.WorldCameraMovement.priorityBound1 = newPriorityBound1.transform;

            } else
            {
                UiSystem.WorldCameraMovement.priorityBound1 = null;
            }

            if (newPriorityBound2 != null)
            {
                UiSystem.WorldCameraMovement.priorityBound2 = newPriorityBound2.transform;
            } else
            {
                UiSystem.WorldCameraMovement.priorityBound2 = null;
            }

            UiSystem.ShowMainMenu(transitionDelay: 0.2f);
        }

        /// <summary>
        /// Extends the power-up end time by one bonus duration, counted from now or from the
        /// current end if that is still ahead, then caps it at now plus the maximum. With now 900,
        /// duration 300 and max 600: an end of 500 becomes 1200; an end of 1400 becomes 1700 and is
        /// capped to 1500.
        /// </summary>
        public void AddVideoPowerUp()
        {
            int serverTimestamp = _serverTimeController.GetServerTimestamp();
            MarketModel marketModel = GetMarketModel();

            // The ad campaign counter goes up only when the video reward cooldown has run out.
            if (!IsMultiplyPriceLocked()) {
                marketModel.videosWatchedForAdCampaign++;
            }

            if (marketModel.finishVideoPowerUpTimestamp < serverTimestamp) { //  if time has passed set timer
                marketModel.finishVideoPowerUpTimestamp = serverTimestamp + GetVideoBonusDuration();
            } else {    // else increment the timer
                marketModel.finishVideoPowerUpTimestamp += GetVideoBonusDuration();
            }

            //if the video colldowns are less then the max duration, use the cooldowns = otherwise fix them
            if (marketModel.finishVideoPowerUpTimestamp > serverTimestamp + GetMaxVideoPowerUpDuration()) {
                marketModel.finishVideoPowerUpTimestamp = serverTimestamp + GetMaxVideoPowerUpDuration();
            }
        }

        /// <summary>
        /// True while the cooldown from GetVideoBonusTimeLeft is still positive.
        /// </summary>
        public bool IsMultiplyPriceLocked()
        {
            return GetVideoBonusTimeLeft() > 0;
        }

        /// <summary>
        /// Time left until the power-up ends, in server timestamp units. It goes negative after
        /// expiry because nothing clamps it.
        /// </summary>
        public int GetVideoMultiplierTimeLeft()
        {
            var endTime = GetMarketModel().finishVideoPowerUpTimestamp;
            var serverTimestamp = _serverTimeController.GetServerTimestamp();
            return endTime - serverTimestamp;
        }

        /// <summary>
        /// Cooldown left after the last video reward: reward time plus wait time minus now. With
        /// reward time 1000, wait 300 and now 1100 it returns 200; zero or below means no cooldown.
        /// </summary>
        public int GetVideoBonusTimeLeft()
        {
            var serverTimestamp = _serverTimeController.GetServerTimestamp();
            return _userModel.video_reward_time + MarketConfigurationStaticModel.videoWaitTime - serverTimestamp;
        }

        public int GetVideoBonusDuration()
        {
            return MarketConfigurationStaticModel.videoPowerUpDuration;
        }

        /// <summary>
        /// Base cap plus the extra granted by premium research.
        /// </summary>
        public int GetMaxVideoPowerUpDuration()
        {
            return MarketConfigurationStaticModel.maxVideoPowerUpDuration + _premiumResearchRuntimeModel.maxVideoPowerUp;
        }

        /// <summary>
        /// Shuts down the unit walk system that Init started.
        /// </summary>
        void OnDestroy()
        {
            _unitWalkSystem.Finish();
        }

        /// <summary>
        /// Debug helper that logs the full hierarchy path of every Transform under gameObject,
        /// inactive ones included, between begin and end markers. Each path is built by walking
        /// parents up to the root, so a Button under Panel under Canvas logs as
        /// Canvas/Panel/Button.
        /// </summary>
        public static void GetTransform(GameObject gameObject, String name)
        {
            Debug.Log(name + " GetTransform begin -----------------------------------");

            int count = gameObject.GetComponentsInChildren<Transform>(true).Length;
            for (int i = 0; i < count; i++)
            {
                Transform ts = gameObject.GetComponentsInChildren<Transform>(true)[i].transform;
                string path = ts.name;
                while (ts.parent != null)
                {
                    ts = ts.parent;
                    path = ts.name + "/" + path;
                }
                Debug.Log(path);
            }

            Debug.Log(name + " GetTransform end -----------------------------------");
        }

        /// <summary>
        /// Same walk as GetTransform, but over TextMeshProUGUI components; each log line is the
        /// text followed by its path.
        /// </summary>
        public static void GetUITextHave(GameObject gameObject, String name)
        {
            Debug.Log(name + " GetUITextHave----------------------- begin");

            int count = gameObject.GetComponentsInChildren<TextMeshProUGUI>(true).Length;

            for (int i = 0; i < count; i++)
            {
                Transform ts = gameObject.GetComponentsInChildren<TextMeshProUGUI>(true)[i].transform;
                string path = ts.name;
                while (ts.parent != null)
                {
                    ts = ts.parent;
                    path = ts.name + "/" + path;
                }
                Debug.Log(gameObject.GetComponentsInChildren<TextMeshProUGUI>(true)[i].text + "--" + path);
            }

            Debug.Log(name + " GetUITextHave--------------------- end");
        }

        /// <summary>
        /// Depth-first, pre-order search. It returns parent itself if its name matches, otherwise
        /// the first match found child by child, or null when none exists in the subtree.
        /// </summary>
        public static GameObject FindGameObject(GameObject parent, string name)
        {
            if (parent.name == name)
            {
                return parent;
            }

            int count = parent.transform.childCount;

            GameObject found;

            for (int i = 0; i < count; i++)
            {
                found = FindGameObject(parent.transform.GetChild(i).gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Reports a shown ad to the VideoSystem callback with true. OnShowAdFail passes false.
        /// </summary>
        public void OnShowAdSuccess(string adId)
        {
            Debug.Log("OnShowAdSuccess------------" + adId);
            VideoSystem._onVideoShownAction(true);
        }

        public void OnShowAdFail(string adId)
        {
            Debug.Log("OnShowAdFail------------" + adId);
            VideoSystem._onVideoShownAction(false);
        }

        /// <summary>
        /// Handles a purchase id. 0 stores the no_ad preference; 1 grants 4 hours of production
        /// (per-minute output × 60 × 4); 2 grants 10 hours, animated from the screen origin. Any id
        /// ends by hiding the current menu, and int.Parse throws on non-numeric input.
        /// </summary>
        public void OnPaySuccess(string payId)
        {
            Debug.Log("OnPaySuccess=" + payId);
            int iPayId = int.Parse(payId);
            if (iPayId == 0)
            {
                PlayerPrefs.SetString("no_ad", "no_ad");
            }
            if (iPayId == 1)
            {
                UiSystem.Effects.AddMoneyAnimated(this.MarketSystem.GetModel().TotalProductionPerMinute * 60*4, Vector2.zero);
            }
            if (iPayId == 2)
            {
                UiSystem.Effects.AddMoneyAnimated(this.MarketSystem.GetModel().TotalProductionPerMinute * 60*10, Vector2.zero);
            }

            UiSystem.HideCurrentMenu();
        }

        public void OnPayFail(string payId)
        {
            Debug.Log("OnPayFail=" + payId);
        }

        public void OnPayCancel(string payId)
        {
            Debug.Log("OnPayCancel=" + payId);
        }

        /// <summary>
        /// Asks the current Android activity to run its Java pay method with payId. Any exception
        /// is only logged.
        /// </summary>
        public static void pay(int payId)
        {
            try
            {
                new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("pay", payId);
            } catch (Exception)
            {
                Debug.Log("pay ERROR");
            }
        }

        /// <summary>
        /// Grants money for a comma-separated id list, without animation: each 1 adds 4 hours and
        /// each 2 adds 10 hours of per-minute production, and empty entries are skipped. For "1,2,"
        /// the multiple is 14, so a market making 100 per minute receives 100 × 60 × 14 = 84000.
        /// </summary>
        public static void AddExMoney(string payIds)
        {
            if (string.IsNullOrEmpty(payIds))
            {
                return;
            }
            Debug.Log("AddExMoney payIds:" + payIds);

            var iPayIds = payIds.Split(',');

            int mutiple = 0;

            foreach (var payId in iPayIds)
            {
                Debug.Log("AddExMoney:" + payId);
                if (string.IsNullOrEmpty(payId))
                {
                    continue;
                }
                int iPayId = int.Parse(payId);
                if (iPayId == 1)
                {
                    mutiple += 4;
                }
                if (iPayId == 2)
                {
                    mutiple += 10;
                }
            }
            if (mutiple > 0)
            {
                instance.MarketSystem.AddMoneyAmount(instance.MarketSystem.GetModel().TotalProductionPerMinute * 60 * mutiple);

            }
        }

    }

}
