/*
 * Checkout booster that, when triggered, boosts every built checkout for BoostDuration.
 */
using zaltanix.corebase;
using Zaltanix.Core.Analytics;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.IdleMarket.Market;
using Zaltanix.Messaging;
using System.Collections.Generic;

namespace Zaltanix.IdleMarket.Boosters.Checkouts
{
	public class CheckoutsBoosterSystem : GeneratorBoosterBaseSystem
	{
		/// <summary>
		/// Needs a built checkout with more than 3 people queued, plus the elapsed delay. The bus
		/// booster wants fewer than 4, so with a single checkout the two queue tests never pass
		/// together, but with queues of 5 and 2 both can.
		/// </summary>
		public override bool CanBoost
		{
			get
			{
				bool hasCheckoutWithLongQueue = false;
				foreach (GeneratorModel zone in this.MarketSystem.GetModel().zones.Values)
				{
					if (zone.isCheckout && zone.IsBuilt && zone.queueCheckout.Count > 3)
					{
						hasCheckoutWithLongQueue = true;
					}
				}
				if (!hasCheckoutWithLongQueue)
					return false;
				if (this.ElapsedTimeSinceLastBoost < this.DelayBetweenBoosts)
				{
					return false;
				}
				return true;
			}
		}

		public override BoosterType BoosterType
		{
			get { return BoosterType.Checkouts; }
		}

		public CheckoutsBoosterSystem(IGameStaticModel staticModel, MarketSystem marketSystem, IMessageBus messageBus, IAnalyticsProvider analytics)
			: base(staticModel, marketSystem, messageBus, analytics)
		{
		}

		/// <summary>
		/// The zones argument is ignored; every built checkout in the market model gets boosted.
		/// </summary>
		protected override void BoostImplementation(IEnumerable<GeneratorModel> zones)
		{
			foreach (var zone in this.MarketSystem.GetModel().zones.Values)
			{
				if (zone.IsBuilt && zone.isCheckout)
				{
					this.MarketSystem.FindController(zone.id).StartBoost(this.BoostDuration);
				}
			}
		}
	}
}
