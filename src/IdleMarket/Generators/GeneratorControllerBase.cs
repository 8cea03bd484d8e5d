namespace Zaltanix.IdleMarket.Generators
{
    /// <summary>
    /// Runs a zone of the market; a boost keeps it boosted until the boost's time runs out.
    /// </summary>
    public class GeneratorControllerBase
    {
        public GeneratorModel Model { get; }

        public float BoostRemainingTime { get; private set; }

        public bool IsBoosted => BoostRemainingTime > 0;

        public GeneratorControllerBase(GeneratorModel model)
        {
            Model = model;
        }

        public void StartBoost(float duration)
        {
            BoostRemainingTime = duration;
        }

        public void Tick(float deltaTime)
        {
            if (IsBoosted)
            {
                BoostRemainingTime -= deltaTime;
            }
        }
    }
}
