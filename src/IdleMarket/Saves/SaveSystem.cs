/*
 * Reads a saved SaveModel from PlayerPrefs once, in Initialize, and writes JSON back on Save.
 * LoadMarketModel returns the model read then, or a new initial one if no key existed. A later
 * Save doesn't change what it returns until Initialize runs again. Once subscribed, the background
 * event saves the current market.
 */
using Game.Scripts.Events;
using UnityEngine;
using Zenject;
using Zaltanix.IdleMarket.Model;
using Zaltanix.Messaging;

namespace Zaltanix.IdleMarket.Saves
{
    /// <summary>
    /// Keeps the game's save in PlayerPrefs, and saves the market when the game goes to background.
    /// </summary>
    public class SaveSystem
    {
        private const string SaveKey = "market_save";

        public class SaveModelCreatedEvent : IMessageBusEvent
        {
            public SaveModel SaveModel { get; }

            public SaveModelCreatedEvent(SaveModel saveModel)
            {
                SaveModel = saveModel;
            }
        }

        [Inject] private IMessageBus _messageBus;
        [Inject] private MarketGameStaticModel _staticModel;

        /// <summary>
        /// Must be set before a GameGoesToBackgroundEvent arrives, since the handler reads the
        /// market through it.
        /// </summary>
        public GameplaySystem gameplaySystem;

        private SaveModel _savedModel;

        public void Initialize()
        {
            _savedModel = PlayerPrefs.HasKey(SaveKey) ? JsonUtility.FromJson<SaveModel>(PlayerPrefs.GetString(SaveKey)) : null;
        }

        public void SubscribeToEvents()
        {
            _messageBus.Subscribe<GameGoesToBackgroundEvent>(OnGameGoesToBackground);
        }

        public SaveModel LoadMarketModel()
        {
            return _savedModel ?? SaveModel.CreateInitialModel(_staticModel);
        }

        public void Save(SaveModel model, bool showFeedback)
        {
            PlayerPrefs.SetString(SaveKey, JsonUtility.ToJson(model));
            // showFeedback only adds a log line; the data written is the same.
            if (showFeedback)
            {
                Debug.Log("Game saved");
            }
        }

        private void OnGameGoesToBackground(IMessageBusEvent eventData)
        {
            Save(SaveModel.CreateFromMarket(gameplaySystem.GetMarketModel()), showFeedback: false);
        }
    }
}
