/*
 * View for a VIP car. It swaps body and wheel meshes to the current evolution's VIP visuals,
 * drives the car into and out of the VIP parking slot, and plays a glow while the car waits in the
 * slot. ForcePark snaps any movement in progress to its end state and runs the same completion
 * handlers as the animated path.
 */
using System;
using Zaltanix.IdleMarket.Cars;
using Zaltanix.IdleMarket.Evolution;
using Zaltanix.IdleMarket.Model;
using Zaltanix.IdleMarket.Saves;
using UnityEngine;

namespace Zaltanix.IdleMarket.VIP
{
    public class CarVIPView : CarView
    {
        [Serializable]
        public struct Visuals
        {
            public Mesh bodyMesh;
            public Mesh wheelsMesh;
        }

        [Header("References")]

        [SerializeField]
        private ParticleSystem _glowParticles;
        [SerializeField]
        private MeshFilter _bodyMeshFilter;
        [SerializeField]
        private MeshFilter _wheelsMeshFilter;

        /// <summary>
        /// Refreshes meshes, hides the glow and starts travel to the VIP slot. On arrival,
        /// OnVIPSlotReached shows the glow and clears goingToParking. Always returns true.
        /// </summary>
        public override bool EnterParking()
        {
            int marketEvolution = _marketSystem.GetModel().evolution;

            RefreshVisuals();

            goingToParking = true;
            HideGlow();
            _car.GoToVipParkingSlot(OnVIPSlotReached);
            return true;
        }

        public override void ExitParking()
        {
            hasArrivedToZone = false;
            _car.LeaveParkingFromVipSlot(OnLeaveParkingFinished);
        }

        /// <summary>
        /// Inbound phases finish travel, park in the slot and run the arrival handler. Outbound
        /// phases place the car outside parking and run the leave handler. A parked car is left as
        /// it is.
        /// </summary>
        public override void ForcePark()
        {
            switch (_car.TravelPhase)
            {
                case CarMovementView.Phase.ParkingIn:
                case CarMovementView.Phase.TravelingToVipSlot:
                    _car.FinishCurrentTravelInstantly();
                    _car.ParkInVipSlotInstantly();
                    OnVIPSlotReached();
                    break;
                case CarMovementView.Phase.ParkingOut:
                    _car.PlaceOutsideParking();
                    OnLeaveParkingFinished();
                    break;
                case CarMovementView.Phase.TravelingOutOfParking:
                    _car.FinishCurrentTravelInstantly();
                    _car.PlaceOutsideParking();
                    OnLeaveParkingFinished();
                    break;
                case CarMovementView.Phase.Parked:
                    break;
            }
        }

        public void ShowGlow()
        {
            _glowParticles.Play();
        }

        public void HideGlow()
        {
            _glowParticles.Stop();
        }

        private void OnVIPSlotReached()
        {
            ShowGlow();
            goingToParking = false;
        }

        private void RefreshVisuals()
        {
            EvolutionVisualsSetup evolutionSetup = _marketSystem.View.EvolutionVisualSetup;
            ApplyVisuals(evolutionSetup.VIPVisuals);
        }

        /// <summary>
        /// A null mesh in the visuals keeps the mesh already on that filter.
        /// </summary>
        private void ApplyVisuals(Visuals visuals)
        {
            if (visuals.bodyMesh != null)
            {
                _bodyMeshFilter.mesh = visuals.bodyMesh;
            }

            if (visuals.wheelsMesh != null)
            {
                _wheelsMeshFilter.mesh = visuals.wheelsMesh;
            }
        }
    }
}
