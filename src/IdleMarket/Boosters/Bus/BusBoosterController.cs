/*
 * Runs one bus booster from arrival to departure. GoToMarket moves the view along the entry path.
 * On arrival the bus plays the horn and spawns its passengers one by one on a DOTween sequence,
 * and once the last passenger has spawned it drives out along the exit path. After leaving, it
 * raises OnLeavesMap, and then Dispose asks BusBoosterSystem to destroy it by model id. BindTo has
 * to run before GoToMarket, because movement and spawning read View and Model.
 */
using Zaltanix.Core.Game.Audio;
using Zaltanix.IdleMarket.Boosters;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.People;
using DG.Tweening;
using System;
using UnityEngine;

namespace Zaltanix.IdleMarket.Boosters.Bus
{
	public class BusBoosterController : IDisposable
	{
		protected BusBoosterSystem BusSystem { get; private set; }

		public BusBoosterModel Model { get; private set; }
		public BusBoosterView View { get; private set; }

		private AudioSystem _audioSystem;
		// will be called when bus is ready to get destroyed and left the map
		public Action OnLeavesMap;

		public BusBoosterController(BusBoosterSystem busSystem, AudioSystem audioSystem)
		{
			this.BusSystem = busSystem;
			_audioSystem = audioSystem;
		}

		public void BindTo(BusBoosterModel model, BusBoosterView view)
		{
			BindToModel(model);
			BindToView(view);
		}

		public void BindToModel(BusBoosterModel model)
		{
			this.Model = model;
		}

		public void BindToView(BusBoosterView view)
		{
			View = view;
		}

		public void GoToMarket()
		{
			Vector3[] path = this.BusSystem.CreatePathForBusEntry();
			View.MoveThroughPath(path, OnBusReachesMarket);
		}

		private void OnBusReachesMarket()
		{
			_audioSystem.Play("bus_horn");
			// Passengers appear within 2 units of a point 3 units along negative world z from the
			// bus, spread over 2.5 seconds.
			SpawnPeople(View.VisualPoint - Vector3.forward * 3, 2.0f, 2.5f, OnClientsSpawnFinished);
		}

		public void SpawnPeople(Vector3 centerPoint, float range, float duration = 1.0f, Action onFinished = null)
		{
			// The pause before each spawn splits the duration evenly: 2.5 seconds for 5 people
			// gives 0.5 seconds each. With zero people the divisor becomes 1, no spawn is queued
			// and only the finish callback runs.
			float interval = duration / (Model.PeopleInsideCount > 0 ? Model.PeopleInsideCount : 1);
			Sequence spawnSequence = DOTween.Sequence();
			for (int i = 0; i < this.Model.PeopleInsideCount; i++)
			{
	            // Positions are drawn now and kept in locals declared inside the loop, so each
	            // callback spawns its person at its own point.
	            float x = centerPoint.x + UnityEngine.Random.Range(-range, range);
	            float y = centerPoint.y;
	            float z = centerPoint.z + UnityEngine.Random.Range(-range, range);
				spawnSequence.AppendInterval(interval);
				spawnSequence.AppendCallback(() =>
				{
					SpawnPerson(new Vector3(x, y, z));
				});
			}
			spawnSequence.AppendCallback(() =>
			{
				onFinished?.Invoke();
			});
		}

		private void SpawnPerson(Vector3 point)
		{
			PeopleController people = this.BusSystem.CreateClient();
			// Bus passengers get extra waiting-zone time of twice the configured maximum.
			people.SetExtraTimeInWaitingZone(MarketConfigurationStaticModel.maxTimeInWaitingZone * 2);
			people.StartFromBus(point);
		}

		private void OnClientsSpawnFinished()
		{
			LeaveMarket(OnLeaveMarketFinished);
		}

		public void LeaveMarket(Action onFinished = null)
		{
			Vector3[] path = this.BusSystem.CreatePathForBusExit();
			View.MoveThroughPath(path, onFinished);
		}

		private void OnLeaveMarketFinished()
		{
			// will notify the system to manage current bus to get destroyed
			OnLeavesMap?.Invoke();
			this.Dispose();
		}

		public void Dispose()
		{
			BusSystem.Destroy(this.Model.Id);
		}
	}
}
