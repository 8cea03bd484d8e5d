/*
 * Builds the market's runtime model from a save and the static zone list, keeps one
 * GeneratorControllerBase per zone keyed by zone id, and passes ticks on to them. Init must run
 * before RefreshGeneratorControllers, since that reads the model Init creates. Tick and
 * FindController see nothing until controllers are refreshed. DeleteAllGenerators drops the
 * controllers but leaves the zones in the model.
 */
using System;
using System.Collections.Generic;
using Zenject;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.Parking;
using Zaltanix.IdleMarket.People;
using Zaltanix.IdleMarket.Saves;

namespace Zaltanix.IdleMarket.Market
{
    /// <summary>
    /// Holds the market's model and the controllers of its zones. The market simulation itself
    /// (production, decorations, visuals) is a plain stand-in: zones keep their boosts, money is
    /// added when given.
    /// </summary>
    public class MarketSystem
    {
        [Inject] private MarketGameStaticModel _staticModel;

        [Inject]
        public PeopleSystem PeopleSystem { get; private set; }

        public ParkingController parkingController = new ParkingController();

        public MarketView View { get; } = new MarketView();

        private MarketModel _model;
        private readonly Dictionary<string, GeneratorControllerBase> _controllers = new Dictionary<string, GeneratorControllerBase>();

        public MarketModel GetModel()
        {
            return _model;
        }

        public void SubscribeToEvents()
        {
        }

        public void Init(SaveModel savedModel)
        {
            // statistics is the save's own dictionary, not a copy, so SetStatistic writes also
            // reach that SaveModel.
            _model = new MarketModel
            {
                evolution = savedModel.evolution,
                customersServed = savedModel.customersServed,
                statistics = savedModel.statistics,
                currentQuest = savedModel.currentQuest,
                finishVideoPowerUpTimestamp = savedModel.finishVideoPowerUpTimestamp,
                money = savedModel.money,
            };
            // Each zone is a new GeneratorModel copied from the static entry, so later changes
            // leave the static list alone. IsBuilt comes from the save instead; a first save made
            // from the static list marks CHECKOUT_1 and FRUITS as built.
            foreach (var zone in _staticModel.zones)
            {
                _model.zones[zone.id] = new GeneratorModel
                {
                    id = zone.id,
                    isCheckout = zone.isCheckout,
                    production = zone.production,
                    IsBuilt = savedModel.builtZones.Contains(zone.id),
                };
            }
        }

        public void RefreshDecorations(Action onDone)
        {
            onDone();
        }

        public void RefreshGeneratorControllers()
        {
            // Clearing first means a rebuild replaces every controller with a fresh one whose
            // boost time is 0, so running boosts end.
            _controllers.Clear();
            foreach (var zone in _model.zones.Values)
            {
                _controllers[zone.id] = new GeneratorControllerBase(zone);
            }
        }

        public void RefreshMarketVisuals()
        {
        }

        public void Tick(float deltaTime)
        {
            foreach (var controller in _controllers.Values)
            {
                controller.Tick(deltaTime);
            }
        }

        public void DeleteAllGenerators()
        {
            _controllers.Clear();
        }

        public void SetStatistic(string name, int value)
        {
            _model.statistics[name] = value;
        }

        public void AddMoneyAmount(double amount)
        {
            _model.money += amount;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id with no controller, including after
        /// DeleteAllGenerators.
        /// </summary>
        public GeneratorControllerBase FindController(string zoneId)
        {
            return _controllers[zoneId];
        }
    }
}
