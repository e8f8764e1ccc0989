/*
 * Describes what each step of an upgrade tree costs in spiritual points and relics, with a
 * category. SpiritualUpgradeTreeCosts wraps the ordered list of steps, looks up a step's cost,
 * counts steps per category and checks that the cost setup makes sense.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Tree
{
    [Serializable]
    public class SpiritualUpgradeTreeCost
    {
        [SerializeField]
        private int spiritualPoints;
        [SerializeField]
        private int relics;
        [SerializeField]
        private SpiritualUpgradeCategory category;

        public int SpiritualPoints => spiritualPoints;
        public int Relics => relics;
        public SpiritualUpgradeCategory Category => category;

        public SpiritualUpgradeTreeCost(int spiritualPoints, int relics, SpiritualUpgradeCategory category)
        {
            this.spiritualPoints = spiritualPoints;
            this.relics = relics;
            this.category = category;
        }
    }

    public class SpiritualUpgradeTreeCosts
    {
        private readonly IList<SpiritualUpgradeTreeCost> _costs;

        public SpiritualUpgradeTreeCosts(IList<SpiritualUpgradeTreeCost> costs)
        {
            _costs = costs;
        }
        
        /// <summary>
        /// A step equal to Count gives a new zero cost of category Final, because the asset has no
        /// cost entry for the final option. For example, with 3 costs, steps 0 to 2 come from the
        /// list and step 3 is synthetic. Any other out-of-range step goes to the list indexer.
        /// </summary>
        public SpiritualUpgradeTreeCost GetCostForStep(int step)
        {
            if (step == _costs.Count)
            {
                // This is a workaround. Although we are not using it in every tree type, it gets validated nevertheless.
                // In the UpgradeTrees.asset there is no field specified for the costs of the final option.
                return new SpiritualUpgradeTreeCost(0, 0, SpiritualUpgradeCategory.Final);
            }
            return _costs[step];
        }

        public int Count => _costs.Count;

        public int ExpectedUpgradesOfCategory(SpiritualUpgradeCategory category)
        {
            return _costs.Count(cost => cost.Category == category);
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so failureReason holds one
        /// message. It is empty when the result is true.
        /// </summary>
        public bool VerifyCostSetup(out string failureReason)
        {
            failureReason = string.Empty;
            if (!EachStepIncreasesCost())
            {
                failureReason += $"Each step must increase the cost\n";
                return false;
            }
            
            if (AnyStepIsFree())
            {
                failureReason += "No step must be free\n";
                return false;
            }
            return true;
        }

        private bool EachStepIncreasesCost()
        {
            for (int i = 0; i < _costs.Count - 1; i++)
            {

                var currentStep = _costs[i];
                var nextStep = _costs[i+1];

                // A step fails only when both points and relics drop. (10,2) to (5,1) fails, while
                // (10,2) to (5,3) or equal costs pass. With fewer than two costs the loop does not
                // run and the result is true.
                if (currentStep.SpiritualPoints > nextStep.SpiritualPoints && currentStep.Relics > nextStep.Relics)
                {
                    return false;
                }
            }
            return true;
        }

        private bool AnyStepIsFree()
        {
            // A cost counts as free only when both values are zero, so (0,3) passes. The synthetic
            // Final cost is never in the list, so it is not checked here.
            return _costs.Any(cost => cost.SpiritualPoints == 0 && cost.Relics == 0);
        }
    }
}
