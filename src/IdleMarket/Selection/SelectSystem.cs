namespace Zaltanix.IdleMarket.Selection
{
    /// <summary>
    /// Plain stand-in for selecting the market's objects.
    /// </summary>
    public class SelectSystem
    {
        public void Init()
        {
        }

        public void Tick(float deltaTime)
        {
        }
    }
}
