/*
 * Schedules the bus booster and owns the buses it creates. Tick advances a spawn timer while no
 * bus is active. Once CanSpawnBus holds, callers can MakeAvailable to offer the booster for
 * show_time seconds, and Tick then dismisses the offer unless SpawnBus is called first. SpawnBus
 * and Dismiss both reset the timers with a new random delay, and SpawnBus keeps the booster active
 * until the bus controller reports that it has left the map. Init must run before any of this,
 * because it loads the BUS static entry.
 */
using zaltanix.corebase;
using Zaltanix.Core.Analytics;
using Zaltanix.Core.Game.Audio;
using Zaltanix.IdleMarket.Boosters;
using Zaltanix.IdleMarket.Generators;
using Zaltanix.IdleMarket.Market;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.People;
using Zaltanix.IdleMarket.Pool;
using Zaltanix.Messaging;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Zaltanix.IdleMarket.Boosters.Bus
{
	public class BusBoosterSystem : IDisposable
	{
		protected readonly MarketGameStaticModel StaticModel;
		protected readonly MarketSystem MarketSystem;
		protected readonly IMessageBus MessageBus;
		protected readonly GameObjectPool Pool;
		protected readonly IAnalyticsProvider Analytics;
		
		/// <summary>
		/// Each entry holds one bus's controller, model and view under the model id. Entries are
		/// added in Create and removed only in Destroy.
		/// </summary>
		protected readonly Dictionary<string, Bus> Buses;

		private BoosterStaticModel BoosterStaticModel;
		private AudioSystem _audioSystem;

		// amount of buses been created so far
		private int _busesCount;

		#region properties

		//variables to know when booster should be called with time
		public float ElapsedTimeSinceLastSpawn { get; private set; }

		public float BoosterAvailableRemainingTime { get; private set; }

		/// <summary>
		/// The remaining time in seconds until next spawn.
		/// </summary>
		public float TimeForNextBus => DelayBetweenBuses - ElapsedTimeSinceLastSpawn;

		/// <summary>
		/// True only when at least one built checkout has fewer than 4 people queued and the delay
		/// has elapsed. For example, checkout queues of 5 and 2 pass the first test.
		/// </summary>
		public bool CanSpawnBus
		{
			get
			{
				bool hasCheckoutWithShortQueue = false;
				foreach (GeneratorModel zone in this.MarketSystem.GetModel().zones.Values)
				{
					if (zone.isCheckout && zone.IsBuilt && zone.queueCheckout.Count < 4)
					{
						hasCheckoutWithShortQueue = true;
					}
				}
				if (!hasCheckoutWithShortQueue)
					return false;
	            if (this.ElapsedTimeSinceLastSpawn < DelayBetweenBuses)
	            {
	                return false;
	            }
				return true;
			}
		}

		public float DelayBetweenBuses
		{
			get; private set;
		}

		public bool IsBoosterAvailable
		{
			get; private set;
		}

		/// <summary>
		/// Keeps the booster from being offered again while an offer is already showing.
		/// </summary>
		public bool CanBecomeAvailable => this.CanSpawnBus && !this.IsBoosterAvailable;

		public bool IsBoosterActive
		{
			get; private set;
		}
		#endregion

		public BusBoosterSystem(IGameStaticModel staticModel, MarketSystem marketSystem, [Inject(Id="gameplay")] GameObjectPool pool, IMessageBus messageBus, IAnalyticsProvider analytics, AudioSystem audioSystem)
		{
			// The as cast leaves StaticModel null for any other IGameStaticModel, and Init then
			// cannot read the booster entry.
			this.StaticModel = staticModel as MarketGameStaticModel;
			this.MarketSystem = marketSystem;
			this.Analytics = analytics;
			this.Pool = pool;
			this.MessageBus = messageBus;
			_audioSystem = audioSystem;
			this.Buses = new Dictionary<string, Bus>();
		}

		/// <summary>
		/// Resets the id counter, so ids start again at BUS_0, and uses min_delay for the first bus
		/// instead of a random delay.
		/// </summary>
		public void Init()
		{
			this.BoosterStaticModel = this.StaticModel.GetBooster("BUS");

			_busesCount = 0;
			this.ElapsedTimeSinceLastSpawn = 0.0f;
			this.DelayBetweenBuses = this.BoosterStaticModel.min_delay;
		}

		/// <summary>
		/// While a bus is active, both timers stop. Otherwise an offer with show_time 10 is
		/// dismissed on the tick that brings its remaining time to 0 or below.
		/// </summary>
		public void Tick(float deltaTime)
		{
			if(!IsBoosterActive)
			{
				this.ElapsedTimeSinceLastSpawn += deltaTime;
				
				if(IsBoosterAvailable)
				{
					this.BoosterAvailableRemainingTime -= deltaTime;

					if (this.BoosterAvailableRemainingTime <= 0)
					{
						Dismiss();
					}
				}
			}
		}

		/// <summary>
		/// The int overload of Random.Range excludes the upper bound, so min_value 5 and max_value
		/// 10 yield a value from 5 to 9.
		/// </summary>
		public int CalculateRandomRewardAmount()
		{
			return UnityEngine.Random.Range(this.BoosterStaticModel.min_value, this.BoosterStaticModel.max_value);
		}

		/// <summary>
		/// Does not check CanSpawnBus itself; callers use CanBecomeAvailable for that.
		/// </summary>
		public void MakeAvailable()
		{
			this.IsBoosterAvailable = true;
			this.BoosterAvailableRemainingTime = this.BoosterStaticModel.show_time;

			DesignEvent designEvent = new DesignEvent("Shown", null, new string[] { "Boosters", "BUS" });
			Analytics.SendEvent(designEvent);
		}

		/// <summary>
		/// The timers reset before the bus is created, and IsBoosterActive freezes Tick until
		/// OnBusLeavesMap clears it.
		/// </summary>
		public void SpawnBus(int clientsCount)
		{
			this.IsBoosterActive = true;
			PrepareForNextBoost();

			BusBoosterController controller = Create(clientsCount);
			controller.OnLeavesMap = OnBusLeavesMap;
			controller.GoToMarket();

			//notify external systems of bus started
			this.MessageBus.Notify(new BoosterStartedEvent( BoosterType.Bus ));

			DesignEvent designEvent = new DesignEvent("Video Watched", null, new string[] { "Boosters", "BUS" });
			Analytics.SendEvent(designEvent);
		}
		
		
		/// <summary>
		/// Leaves IsBoosterActive unchanged and restarts the wait with a fresh random delay.
		/// </summary>
		public void Dismiss()
		{
			PrepareForNextBoost();

			this.MessageBus.Notify(new BoosterDismissedEvent( BoosterType.Bus ));
			
			DesignEvent designEvent = new DesignEvent("Dismissed", null, new string[] { "Boosters", "BUS" });
			Analytics.SendEvent(designEvent);
		}

		private void PrepareForNextBoost()
		{
			this.BoosterAvailableRemainingTime = this.BoosterStaticModel.show_time;

			this.IsBoosterAvailable = false;
			this.ElapsedTimeSinceLastSpawn = 0.0f;
			// A new delay is drawn each time, so min_delay 30 and max_delay 60 give some value
			// from 30 to 60 seconds.
			this.DelayBetweenBuses = UnityEngine.Random.Range(this.BoosterStaticModel.min_delay, this.BoosterStaticModel.max_delay);
		}

		private BusBoosterController Create(int clientsCount)
		{
			// creates new id for the new bus
			string id = GenerateUniqueId();
			// Bus is a struct, so every field is assigned before use, and the dictionary keeps its
			// own copy of the three references.
			Bus bus;

			// generates new controller, model and view for this bus
			bus.Controller = CreateController();
			bus.Model = CreateModel(id, clientsCount);
			bus.View = CreateView();

			// binds the created controller, model and view
			bus.Controller.BindTo(bus.Model, bus.View);

			// adds the created bus to the buses list
			this.Buses.Add(bus.Model.Id, bus);

			// returns the controller of the created bus
			return bus.Controller;
		}

		private string GenerateUniqueId()
		{
			// Ids run BUS_0, BUS_1 and so on, and stay unique until Init resets the counter.
			string id = "BUS_" + _busesCount;
			_busesCount++;
			return id;
		}

		private BusBoosterController CreateController()
		{
			return new BusBoosterController(this, _audioSystem);
		}

		private BusBoosterModel CreateModel(string id, int clientsCount)
		{
			return new BusBoosterModel(id, clientsCount);
		}

		private BusBoosterView CreateView()
		{
			BusBoosterView view = this.Pool.Provide<BusBoosterView>("BusBoosterView");

			// New buses appear at the parking controller's car spawn point before their entry path
			// starts.
			view.transform.position = MarketSystem.parkingController.CarSpawnPoint;

			return view;
		}

		#region API
		public BusBoosterController FindController(string id)
		{
			return FindBus(id).Controller;
		}

		public BusBoosterModel FindModel(string id)
		{
			return FindBus(id).Model;
		}

		public BusBoosterView FindView(string id)
		{
			return FindBus(id).View;
		}

		private Bus FindBus(string id)
		{
			Bus bus;
			// An unknown id only logs a warning and returns a default Bus whose fields are all
			// null, so FindController, FindModel and FindView then return null.
			if (!this.Buses.TryGetValue(id, out bus))
			{
				Debug.LogWarning("No bus with id " + id + " was found.");
			}
			return bus;
		}
		
		public Vector3[] CreatePathForBusEntry()
		{
			return MarketSystem.parkingController.CreatePathForBusEntry();
		}

		public Vector3[] CreatePathForBusExit()
		{
			return MarketSystem.parkingController.CreatePathForBusExit();
		}

		public PeopleController CreateClient()
		{
			return MarketSystem.PeopleSystem.CreateNormalClient();
		}

		/// <summary>
		/// Only the view gets real cleanup, by going back to the pool. The dictionary entry is
		/// removed last.
		/// </summary>
		public void Destroy(string id)
		{
			Bus bus = FindBus(id);

			DestroyController(bus.Controller);
			DestroyModel(bus.Model);
			DestroyView(bus.View);

			this.Buses.Remove(id);
		}

		private void DestroyController(BusBoosterController controller)
		{
		}

		private void DestroyModel(BusBoosterModel model)
		{
		}

		private void DestroyView(BusBoosterView view)
		{
			this.Pool.unloadObject(view.gameObject);
		}

		public void Dispose()
		{
			// The keys are copied first because Destroy removes entries, and changing a Dictionary
			// while enumerating it throws.
			foreach(var id in new List<string>(this.Buses.Keys))
			{
				Destroy(id);
			}
		}

		/// <summary>
		/// Runs through the controller's OnLeavesMap before the controller disposes itself, which
		/// lets Tick resume the timers.
		/// </summary>
		private void OnBusLeavesMap()
		{
			this.IsBoosterActive = false;
			this.MessageBus.Notify(new BoosterFinishedEvent( BoosterType.Bus ));
		}
		#endregion


		protected struct Bus
		{
			public BusBoosterController Controller;
			public BusBoosterView View;
			public BusBoosterModel Model;
		}
	}
}
