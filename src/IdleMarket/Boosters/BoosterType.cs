namespace Zaltanix.IdleMarket.Boosters
{
    public enum BoosterType
    {
        Bus,
        Checkouts
    }
}
