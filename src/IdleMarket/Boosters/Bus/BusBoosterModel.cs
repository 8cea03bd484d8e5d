/*
 * Holds the fixed id and passenger count of one bus; the id is its key in BusBoosterSystem.
 */
namespace Zaltanix.IdleMarket.Boosters.Bus
{
	public class BusBoosterModel
	{
		public readonly string Id;
		public readonly int PeopleInsideCount;

		public BusBoosterModel(string id, int peopleInsideCount)
		{
			this.Id = id;
			this.PeopleInsideCount = peopleInsideCount;
		}
	}
}
