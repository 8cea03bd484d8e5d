namespace Zaltanix.IdleMarket.UI.Popups
{
    /// <summary>
    /// Plain stand-in for the popup that offers a VIP reward for watching a video: it keeps and logs
    /// the offer.
    /// </summary>
    public class WatchVIPVideoPopup
    {
        public int Gems { get; private set; }

        public float MoneyMultiplier { get; private set; }

        public void RewardGems(int gems)
        {
            Gems = gems;
            Debug.Log($"UI: VIP video popup offers {gems} gems");
        }

        public void RewardMoney(float multiplier)
        {
            MoneyMultiplier = multiplier;
            Debug.Log($"UI: VIP video popup offers money x{multiplier}");
        }
    }
}
