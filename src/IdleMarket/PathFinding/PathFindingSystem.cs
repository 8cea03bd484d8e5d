namespace Zaltanix.IdleMarket.PathFinding
{
    /// <summary>
    /// Plain stand-in for the market's walkable graph; the Seeker stand-in walks straight.
    /// </summary>
    public class PathFindingSystem
    {
        public void Init()
        {
        }

        public void Manage()
        {
        }
    }
}
