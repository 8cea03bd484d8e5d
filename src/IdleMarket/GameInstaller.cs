using Zenject;
using zaltanix.corebase;
using zaltanix.corebase.user;
using zaltanix.coreserver.controllers;
using zaltanix.input;
using zaltanix.kernel;
using zaltanix.taskmanager;
using zaltanix.video;
using Zaltanix.Core.Game.Audio;
using Zaltanix.IdleMarket.Boosters;
using Zaltanix.IdleMarket.Boosters.Bus;
using Zaltanix.IdleMarket.Boosters.Checkouts;
using Zaltanix.IdleMarket.Cars;
using Zaltanix.IdleMarket.Checkout;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.Parking.MoneyVans;
using Zaltanix.IdleMarket.PathFinding;
using Zaltanix.IdleMarket.People;
using Zaltanix.IdleMarket.Pool;
using Zaltanix.IdleMarket.PremiumResearch;
using Zaltanix.IdleMarket.Quests;
using Zaltanix.IdleMarket.Saves;
using Zaltanix.IdleMarket.Selection;
using Zaltanix.IdleMarket.Tutorial;
using Zaltanix.IdleMarket.UI;
using Zaltanix.IdleMarket.VIP;
using Zaltanix.Messaging;
using Zaltanix.UnitWalk;

namespace Zaltanix.IdleMarket
{
    /// <summary>
    /// Binds the game's systems for the "Market - Game" scene, beside the analytics installer.
    /// </summary>
    public class GameInstaller : MonoInstaller
    {
        public GameplaySystem gameplaySystem;
        public GameObjectPool gameplayPool;
        public Kernel kernel;

        public override void InstallBindings()
        {
            Container.Bind<GameplaySystem>().FromInstance(gameplaySystem).AsSingle();
            Container.Bind<GameObjectPool>().WithId("gameplay").FromInstance(gameplayPool).AsSingle();
            Container.Bind<Kernel>().FromInstance(kernel).AsSingle();
            Container.Bind<KernelSettings>().AsSingle();
            Container.Bind<Task>().To<TaskStartGame>().AsSingle();

            Container.Bind<IMessageBus>().To<MessageBus>().AsSingle();
            Container.Bind<MarketGameStaticModel>().AsSingle();
            Container.Bind<IGameStaticModel>().To<MarketGameStaticModel>().AsSingle();
            Container.Bind<UserModel>().WithId("localplayer").AsSingle();
            Container.Bind<ServerTimeController>().AsSingle();
            Container.Bind<VideoAdSystem>().AsSingle();
            Container.Bind<FilteredInputModule>().AsSingle();
            Container.Bind<AudioSystem>().AsSingle();

            Container.Bind<MarketSystem>().AsSingle();
            Container.Bind<SaveSystem>().AsSingle();
            Container.Bind<UISystem>().AsSingle();
            Container.Bind<TutorialSystem>().AsSingle();
            Container.Bind<SelectSystem>().AsSingle();
            Container.Bind<CheckoutSystem>().AsSingle();
            Container.Bind<PathFindingSystem>().AsSingle();
            Container.Bind<UnitWalkSystem>().AsSingle();
            Container.Bind<PeopleSystem>().AsSingle();
            Container.Bind<CarSystem>().AsSingle();
            Container.Bind<VIPSystem>().AsSingle();
            Container.Bind<CarVIPController.Factory>().AsSingle();
            Container.Bind<MoneyVanSystem>().AsSingle();
            Container.Bind<BoostersSystem>().AsSingle();
            Container.Bind<BusBoosterSystem>().AsSingle();
            Container.Bind<CheckoutsBoosterSystem>().AsSingle();
            Container.Bind<PremiumResearchController>().AsSingle();
            Container.Bind<PremiumResearchRuntimeModel>().AsSingle();
            Container.Bind<QuestController>().AsSingle();
            Container.Bind<MarketAnalytics>().AsSingle();
        }
    }
}
