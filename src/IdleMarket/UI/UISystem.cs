/*
 * Holds the screens' state objects: camera bounds, effects, popups and the current menu name.
 * UIEffects adds money straight into MarketSystem, and UIPopups keeps the latest VIP video popup.
 */
using UnityEngine;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.UI.Popups;

namespace Zaltanix.IdleMarket.UI
{
    /// <summary>
    /// Plain stand-in for the game's screens: it keeps which menu and popup are shown and logs them;
    /// the money effect adds the money to the market.
    /// </summary>
    public class UISystem
    {
        public WorldCameraMovement WorldCameraMovement { get; } = new WorldCameraMovement();

        public UIEffects Effects { get; }

        public UIPopups Popups { get; } = new UIPopups();

        public string CurrentMenu { get; private set; }

        public UISystem(MarketSystem marketSystem)
        {
            // Effects is made once, here, with the given MarketSystem, and keeps it for all the
            // money it adds.
            Effects = new UIEffects(marketSystem);
        }

        public void Initialize()
        {
        }

        public void Tick(float deltaTime)
        {
        }

        public void HideCurrentMenu()
        {
            CurrentMenu = null;
        }

        public void ShowMainMenu(float transitionDelay)
        {
            CurrentMenu = "MainMenu";
            Debug.Log("UI: main menu shown");
        }
    }

    /// <summary>
    /// Both bounds are null until something assigns them.
    /// </summary>
    public class WorldCameraMovement
    {
        public Transform priorityBound1;
        public Transform priorityBound2;
    }

    public class UIEffects
    {
        private readonly MarketSystem _marketSystem;

        public UIEffects(MarketSystem marketSystem)
        {
            _marketSystem = marketSystem;
        }

        /// <summary>
        /// The amount is added at once through MarketSystem.AddMoneyAmount.
        /// </summary>
        public void AddMoneyAnimated(double amount, Vector2 from)
        {
            _marketSystem.AddMoneyAmount(amount);
        }
    }

    public class UIPopups
    {
        public WatchVIPVideoPopup Current { get; private set; }

        public WatchVIPVideoPopup ShowWatchVIPVideoPopup()
        {
            // Each call makes a new popup and replaces Current, so the previous popup's offer is
            // no longer reachable here.
            Current = new WatchVIPVideoPopup();
            return Current;
        }
    }
}
