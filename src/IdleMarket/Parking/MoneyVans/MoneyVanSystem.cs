namespace Zaltanix.IdleMarket.Parking.MoneyVans
{
    /// <summary>
    /// Plain stand-in for the vans that bring money to the parking.
    /// </summary>
    public class MoneyVanSystem
    {
        public void Initialize()
        {
        }

        public void Tick(float deltaTime)
        {
        }
    }
}
