/*
 * Works out how one journey step changes food, wood, explorer discontent and explorer fear, and
 * stores those changes. Calculate first applies need decay and food eating between two discontent
 * readings. It then burns wood between two fear readings, so each stored change is the group value
 * after the step minus the value before. The step changes the shared inventory and the registered
 * explorers directly. The constructor that takes the four values leaves the balancing, inventory
 * and explorers unset, so only instances built with the other constructor can run Calculate.
 */
using System;
using UnityEngine;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Balancings.Journeys;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Journeys.Inventory;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Journeys {
    public class JourneyStatsChanges {
        private readonly JourneyStatsChangesBalancing _balancing;
        private readonly IJourneyInventory _inventory;
        private readonly IJourneyExplorers _explorers;

        public int FoodChange { get; private set; }
        public int WoodChange { get; private set; }
        public float DiscontentChange { get; private set; }
        public float FearChange { get; private set; }

        public JourneyStatsChanges(int foodChange, int woodChange, float discontentChange, float fearChange) {
            FoodChange = foodChange;
            WoodChange = woodChange;
            DiscontentChange = discontentChange;
            FearChange = fearChange;
        }
        
        public JourneyStatsChanges(JourneyStatsChangesBalancing balancing, IJourneyInventory inventory, IJourneyExplorers explorers) {
            _balancing = balancing;
            _inventory = inventory;
            _explorers = explorers;
        }

        /// <summary>
        /// The two measured blocks run in a fixed order. DiscontentChange therefore covers only the
        /// need changes, and FearChange covers only the fire.
        /// </summary>
        public void Calculate() {
            CalculateDiscontentChange(() => {
                DissatisfyNeeds();
                SatisfyFoodNeed();
            });
            CalculateFearChange(MakeFire);
        }

        /// <summary>
        /// Discontent is recalculated right before and right after the delegate runs, so the result
        /// is only what the delegate caused. For example, 2.5 before and 3.0 after gives 0.5.
        /// </summary>
        private void CalculateDiscontentChange(Action changes) {
            var discontentBeforeChanges = GetExplorersDiscontent();
            changes();
            var discontentAfterChanges = GetExplorersDiscontent();
            DiscontentChange = discontentAfterChanges - discontentBeforeChanges;
        }

        private void CalculateFearChange(Action changes) {
            var fearBeforeChanges = GetExplorersFear();
            changes();
            var fearAfterChanges = GetExplorersFear();
            FearChange = fearAfterChanges - fearBeforeChanges;
        }

        /// <summary>
        /// Food, sleep and spiritual needs decay for every registered explorer. Social decay
        /// depends on group size: one explorer and two explorers each have their own amount. Larger
        /// groups apply the third amount only when it is positive. With no explorers registered,
        /// nothing changes.
        /// </summary>
        private void DissatisfyNeeds() {
            foreach (var explorer in _explorers.Registration.Registrants) {
                explorer.Needs.Food.Dissatisfy(_balancing.DissatisfyFoodNeed);
                explorer.Needs.Sleep.Dissatisfy(_balancing.DissatisfySleepNeed);
                explorer.Needs.Spiritual.Dissatisfy(_balancing.DissatisfySpiritualNeed);
                switch (_explorers.Registration.Count) {
                    case 1:
                        explorer.Needs.Social.Dissatisfy(_balancing.DissatisfySocialNeedOneExplorer);
                        break;
                    case 2:
                        explorer.Needs.Social.Dissatisfy(_balancing.DissatisfySocialNeedTwoExplorers);
                        break;
                    default: {
                        if (_balancing.DissatisfySocialNeedMoreThanTwoExplorers > 0) {
                            explorer.Needs.Social.Dissatisfy(_balancing.DissatisfySocialNeedMoreThanTwoExplorers);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Hands out food round-robin to explorers whose food need is not 3. remainingToSatisfy
        /// counts explorers in a row found at 3 and is reset after each feeding. The loop ends when
        /// food runs out or when Count explorers in a row need nothing. With zero explorers the
        /// condition fails at once, so the modulo below never divides by zero.
        /// </summary>
        private void SatisfyFoodNeed() {
            var remainingToSatisfy = 0;
            var index = 0;
            var foodSlotIdentifier = new JourneyResourceInventorySlotIdentifier(ResourceType.Food);
            while (_inventory.Amount(foodSlotIdentifier) > 0 && remainingToSatisfy < _explorers.Registration.Count) {
                var explorer = _explorers.Registration.Registrants[index];
                index++;
                index %= _explorers.Registration.Count;
                if (explorer.Needs.Food.Value == 3) {
                    remainingToSatisfy++;
                }
                else {
                    // When stock is short, this takes whatever food is left instead of a full
                    // portion. FoodChange collects the removed amounts as a negative total.
                    var amount = Mathf.Min(_inventory.Amount(foodSlotIdentifier), _balancing.FoodToSatisfyFoodNeed);
                    _inventory.Remove(foodSlotIdentifier, amount);
                    FoodChange -= amount;
                    explorer.Needs.Food.Satisfy(_balancing.SatisfyFoodNeedPerFoodAmount);
                    remainingToSatisfy = 0;
                }
            }
        }

        private void MakeFire() {
            float fearChange;
            var woodSlotIdentifier = new JourneyResourceInventorySlotIdentifier(ResourceType.Wood);
            var woodAmount = _inventory.Amount(woodSlotIdentifier);
            var woodForMaximumFire = _balancing.WoodForMaximumFire;
            // Example with WoodForMaximumFire 5: holding 7 wood removes 5 and applies
            // MaximumFireFearChange. Holding 3 wood removes all 3, sets WoodChange to -3, and
            // gives NoFireFearChange plus 3 times FearChangePerRemainingWood.
            if (woodAmount >= woodForMaximumFire) {
                fearChange = _balancing.MaximumFireFearChange;
                _inventory.Remove(woodSlotIdentifier, woodForMaximumFire);
                WoodChange = -woodForMaximumFire;
            }
            else {
                fearChange = _balancing.NoFireFearChange + _balancing.FearChangePerRemainingWood * woodAmount;
                _inventory.Remove(woodSlotIdentifier, woodAmount);
                WoodChange = -woodAmount;
            }
            // Every explorer gets the same fear change, applied inside its own modifications
            // context.
            foreach (var explorer in _explorers.Registration.Registrants) {
                explorer.ModificationsContext.Run(() => {
                    explorer.Fear.ChangeValue(fearChange);
                });
            }
        }

        /// <summary>
        /// Each explorer's discontent is recalculated before the group value is read. It throws if
        /// the group still has no discontent value.
        /// </summary>
        private float GetExplorersDiscontent() {
            RecalculateDiscontent();
            if (!_explorers.Discontent.HasValue) {
                throw new ArgumentException("Discontent mus be set");
            }
            return _explorers.Discontent.Value;
        }
        
        /// <summary>
        /// Unlike discontent, fear is not recalculated per explorer here. Only the group stats are
        /// refreshed before reading.
        /// </summary>
        private float GetExplorersFear() {
            _explorers.UpdateStats();
            if (!_explorers.Fear.HasValue) {
                throw new ArgumentException("Fear mus be set");
            }
            return _explorers.Fear.Value;
        }

        private void RecalculateDiscontent() {
            foreach (var explorer in _explorers.Registration.Registrants) {
                explorer.ModificationsContext.Run(() => {
                    explorer.Discontent.CalculateDiscontent();
                });
            }
            _explorers.UpdateStats();
        }

        /// <summary>
        /// The DTO holds only the four changes. A model rebuilt from it through ToModel can report
        /// them but cannot run Calculate.
        /// </summary>
        public JourneyStatsChangesDto ToDto() {
            return new JourneyStatsChangesDto(FoodChange, WoodChange, DiscontentChange, FearChange);
        }
    }

    [Serializable]
    public class JourneyStatsChangesDto {
        [SerializeField] private int foodChange;
        [SerializeField] private int woodChange;
        [SerializeField] private float discontentChange;
        [SerializeField] private float fearChange;

        public JourneyStatsChangesDto(int foodChange, int woodChange, float discontentChange, float fearChange) {
            this.foodChange = foodChange;
            this.woodChange = woodChange;
            this.discontentChange = discontentChange;
            this.fearChange = fearChange;
        }

        public JourneyStatsChanges ToModel() {
            return new JourneyStatsChanges(foodChange, woodChange, discontentChange, fearChange);
        }
    }
}
