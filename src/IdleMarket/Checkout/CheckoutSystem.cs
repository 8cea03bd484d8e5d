namespace Zaltanix.IdleMarket.Checkout
{
    /// <summary>
    /// Plain stand-in for the checkouts, where the market's shoppers would pay.
    /// </summary>
    public class CheckoutSystem
    {
        public void PlacePeopleOnCheckouts()
        {
        }
    }
}
