/*
 * Drives a pooled bus object along a given path through its SplineMovable and reports arrival
 * through an optional callback. Before every move it swaps in the body mesh from the market's
 * current evolution visuals. VisualPoint, the animator's world position, is the point around which
 * the controller spawns passengers.
 */
using UnityEngine;
using Zaltanix.IdleMarket.Behaviours;
using System;
using Zenject;
using Zaltanix.IdleMarket.Market;

namespace Zaltanix.IdleMarket.Boosters.Bus
{
	public class BusBoosterView : MonoBehaviour
    {
		[Serializable]
		public struct Visuals
		{
			public Mesh bodyMesh;
		}
		
		[SerializeField]
		private SplineMovable _movable;
		[SerializeField]
		private Animator _animator;
		[SerializeField]
		private MeshFilter _bodyMeshFilter;
		
		[Inject]
		private MarketSystem _marketSystem;
		
		public Vector3 VisualPoint => this._animator.transform.position;

		public void MoveThroughPath(Vector3[] path, Action onFinished = null)
		{
			ApplyVisuals(_marketSystem.View.EvolutionVisualSetup.BusVisuals);
			
			this._movable.Move(path,
				() =>
				{
					onFinished?.Invoke();
				}
			);
		}

		private void ApplyVisuals(Visuals visuals)
		{
			// A null mesh keeps whatever mesh the filter already has.
			if (visuals.bodyMesh != null)
				_bodyMeshFilter.mesh = visuals.bodyMesh;
		}
	}
}
