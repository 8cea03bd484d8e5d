using System.Collections.Generic;
using zaltanix.corebase;
using Zaltanix.Core.Analytics;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.Model;
using Zaltanix.Messaging;

namespace Zaltanix.IdleMarket.Boosters
{
    /// <summary>
    /// A booster that boosts zones of the market. Its data is the booster of its type's name in
    /// capitals ("CHECKOUTS"). Init must run before Tick, and Tick must be called every frame.
    /// </summary>
    public abstract class GeneratorBoosterBaseSystem
    {
        protected readonly MarketGameStaticModel StaticModel;
        protected readonly MarketSystem MarketSystem;
        protected readonly IMessageBus MessageBus;
        protected readonly IAnalyticsProvider Analytics;

        private BoosterStaticModel BoosterStaticModel;

        public float ElapsedTimeSinceLastBoost { get; private set; }

        public float DelayBetweenBoosts { get; private set; }

        public float BoostDuration => this.BoosterStaticModel.duration;

        public abstract bool CanBoost { get; }

        public abstract BoosterType BoosterType { get; }

        protected GeneratorBoosterBaseSystem(IGameStaticModel staticModel, MarketSystem marketSystem, IMessageBus messageBus, IAnalyticsProvider analytics)
        {
            this.StaticModel = staticModel as MarketGameStaticModel;
            this.MarketSystem = marketSystem;
            this.MessageBus = messageBus;
            this.Analytics = analytics;
        }

        /// <summary>
        /// The first delay is always min_delay. Later delays are random.
        /// </summary>
        public void Init()
        {
            this.BoosterStaticModel = this.StaticModel.GetBooster(this.BoosterType.ToString().ToUpper());
            this.ElapsedTimeSinceLastBoost = 0.0f;
            this.DelayBetweenBoosts = this.BoosterStaticModel.min_delay;
        }

        public void Tick(float deltaTime)
        {
            this.ElapsedTimeSinceLastBoost += deltaTime;
        }

        public void Boost()
        {
            BoostImplementation(this.MarketSystem.GetModel().zones.Values);

            this.ElapsedTimeSinceLastBoost = 0.0f;
            this.DelayBetweenBoosts = UnityEngine.Random.Range(this.BoosterStaticModel.min_delay, this.BoosterStaticModel.max_delay);

            this.MessageBus.Notify(new BoosterStartedEvent(this.BoosterType));
        }

        protected abstract void BoostImplementation(IEnumerable<GeneratorModel> zones);
    }
}
