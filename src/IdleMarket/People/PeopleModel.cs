/*
 * A shopper's data: id, extra waiting time and reward, with the gems or money multiplier VIPSystem
 * gives VIP people.
 */
namespace Zaltanix.IdleMarket.People
{
    public class PeopleModel
    {
        public enum RewardType
        {
            Money,
            Gems,
            MoneyFromMissingGems
        }

        public string id;
        public float extraTimeInWaitingZone;

        public RewardType reward;
        public int rewardVIPGems;
        public float rewardVIPMoneyMultiplier;
    }
}
