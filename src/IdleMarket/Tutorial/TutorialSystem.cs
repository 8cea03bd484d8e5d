namespace Zaltanix.IdleMarket.Tutorial
{
    public enum ETutorial
    {
        Basic,
        UpgradeShop,
        UpgradeParking,
        UpgradeCheckout,
        MoneyVans,
        BuildBackery,
        Evolution
    }

    /// <summary>
    /// Plain stand-in for the tutorials: one runs at a time and, with no tutorial screens here, none
    /// finishes; the server keeps nothing.
    /// </summary>
    public class TutorialSystem
    {
        public ETutorial? CurrentTutorial { get; private set; }

        public void SyncWithServer()
        {
        }

        public void CompleteFinishedTutorials()
        {
        }

        public bool ShouldStartTutorial(ETutorial tutorial)
        {
            return CurrentTutorial == null;
        }

        public void StartTutorial(ETutorial tutorial)
        {
            CurrentTutorial = tutorial;
            Debug.Log("Tutorial " + tutorial + " started");
        }
    }
}
