namespace Zaltanix.IdleMarket.Quests
{
    /// <summary>
    /// Plain stand-in for the market's quests.
    /// </summary>
    public class QuestController
    {
    }
}
