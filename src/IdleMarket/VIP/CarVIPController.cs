/*
 * Controller for a VIP car that parks in a dedicated slot. Once clicked, it opens a watch-video
 * popup offering either gems or a money multiplier, both aggregated from the people riding inside.
 * Rewards are computed on demand from each rider's model, and gems are offered whenever any rider
 * carries a positive gem reward. The base going-to-parking state is replaced by an empty override,
 * and the constructor forces the model's VIP flag.
 */
using System;
using DG.Tweening;
using UnityEngine;
using zaltanix.coreserver.controllers;
using zaltanix.input;
using Zaltanix.IdleMarket.Cars;
using Zaltanix.IdleMarket.Evolution;
using Zaltanix.IdleMarket.People;
using Zaltanix.IdleMarket.Saves;
using Zaltanix.IdleMarket.Selection;
using Zaltanix.IdleMarket.UI;
using Zaltanix.IdleMarket.UI.Popups;
using Zaltanix.Messaging;
using Zaltanix.UnitWalk;
using Zenject;

namespace Zaltanix.IdleMarket.VIP
{
    public class CarVIPController : CarController
    {
        [Inject]
        protected UISystem UISystem
        {
            get;
            private set;
        }

        [Inject]
        protected VIPSystem VIPSystem
        {
            get;
            private set;
        }

        [Inject]
        protected FilteredInputModule Input
        {
            get;
            private set;
        }

        public bool HasBeenClicked {
            get;
            private set;
        }

        public CarVIPView CarVIPView
        {
            get;
            private set;
        }

        /// <summary>
        /// True when at least one rider has a Gems reward with a positive amount. A Gems rider with
        /// zero does not count.
        /// </summary>
        public bool HasGemsAsReward
        {
            get
            {
                foreach (var personController in Model.peopleInside)
                {
                    var model = personController.GetModel();
                    if (model.reward == PeopleModel.RewardType.Gems && model.rewardVIPGems > 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Sum of rewardVIPGems over Gems riders; riders with other reward types add nothing.
        /// </summary>
        public int GemsRewardAmount
        {
            get
            {
                int total = 0;
                foreach (var personController in Model.peopleInside)
                {
                    var model = personController.GetModel();

                    if (model.reward == PeopleModel.RewardType.Gems)
                    {
                        total += model.rewardVIPGems;
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Sum of money multipliers over Money and MoneyFromMissingGems riders. Two riders at 1.5
        /// and 2 give 3.5; with no such riders the result is 0.
        /// </summary>
        public float MoneyRewardMultiplier
        {
            get
            {
                float total = 0;
                foreach (var personController in Model.peopleInside)
                {
                    var model = personController.GetModel();

                    if (model.reward == PeopleModel.RewardType.Money || model.reward == PeopleModel.RewardType.MoneyFromMissingGems)
                    {
                        total += model.rewardVIPMoneyMultiplier;
                    }
                }

                return total;
            }
        }

        public bool HasWatchedVideo;

        /// <summary>
        /// A non-VIP model is flagged VIP with a warning rather than rejected, so the model agrees
        /// with the controller type.
        /// </summary>
        public CarVIPController(CarModel model, CarVIPView view) : base(model, view)
        {
            CarVIPView = view;

            if (!model.isVIP)
            {
                Debug.LogWarning($"Associating car model {model.id} to VIP controller, but model is not VIP. Forcing VIP in model.");
                model.isVIP = true;
            }
        }

        /// <summary>
        /// Empty, so the base going-to-parking step does nothing for VIP cars.
        /// </summary>
        protected override void StateGoingToParking()
        {
        }

        [Obsolete("VIP car no longer spawns a VIP client. Stability is not assured.")]
        public void SpawnVIPClients()
        {
            foreach (var personController in Model.peopleInside)
            {
                if (personController is PeopleVIPController peopleVIPController)
                {
                    peopleVIPController.EnablePerson(-2, this);
                    peopleVIPController.SpawnClient();
                }
            }
        }

        /// <summary>
        /// Removes each non-null rider from the VIP system by model id.
        /// </summary>
        public void RemovePeopleInside()
        {
            foreach (var personController in Model.peopleInside)
            {
                if (personController != null)
                {
                    VIPSystem.RemovePerson(personController.GetModel().id);
                }
            }
        }

        void EnterWaitPersonState()
        {
            Status = eStatus.WAITING_TO_RETURN_PEOPLE;
        }

        /// <summary>
        /// Ignores the click until the car has parked, after the first accepted click, while the
        /// pointer is over UI, or when input filtering allows only another object. An accepted
        /// click hides the glow and shows the popup, with gems if HasGemsAsReward is true and the
        /// money multiplier otherwise.
        /// </summary>
        protected override void OnClickedEvent(CarView clickedCarView)
        {
            if (!View.IsParkingFinished())
            {
                return;
            }

            if (HasBeenClicked)
            {
                return;
            }

            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                return;
            }

            if (Input.isFilterEnabled && Input.clickableObject != clickedCarView.name)
            {
                return;
            }

            // Set before the popup opens, so repeated taps on this car are dropped by the check
            // above.
            HasBeenClicked = true;
            CarVIPView.HideGlow();
            WatchVIPVideoPopup popup = UISystem.Popups.ShowWatchVIPVideoPopup();

            if (HasGemsAsReward)
            {
                popup.RewardGems(GemsRewardAmount);
            } else
            {
                popup.RewardMoney(MoneyRewardMultiplier);
            }
        }

        /// <summary>
        /// Zenject factory that builds the controller from a car model and a VIP view.
        /// </summary>
        public class Factory : Factory<CarModel, CarVIPView, CarVIPController>
        {

        }
    }
}
