/*
 * Journey stat change settings in three parts: how much each need drops, how food restores the
 * food need, and how the amount of wood sets the fear change. The fear settings cover the two
 * cases described by their InfoBoxes. Enough wood for a maximum fire gives a fixed change.
 * Otherwise a base change is added to a per-wood change times the remaining wood.
 */
using System;
using NaughtyAttributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Journeys
{
    [Serializable]
    public class JourneyStatsChangesBalancing
    {
        #region Dissatisfy Needs
        
        [Header("Dissatisfy Needs")]
        [SerializeField]
        private int dissatisfyFoodNeed = 1;
        public int DissatisfyFoodNeed => dissatisfyFoodNeed;

        [SerializeField]
        private int dissatisfySleepNeed = 1;
        public int DissatisfySleepNeed => dissatisfySleepNeed;

        [SerializeField]
        private int dissatisfySpiritualNeed = 1;
        public int DissatisfySpiritualNeed => dissatisfySpiritualNeed;

        /// <summary>
        /// Social need loss steps down with the number of explorers: 2 for one explorer, 1 for two,
        /// and by default 0 for more than two.
        /// </summary>
        [SerializeField]
        private int dissatisfySocialNeedOneExplorer = 2;
        public int DissatisfySocialNeedOneExplorer => dissatisfySocialNeedOneExplorer;
        
        [SerializeField]
        private int dissatisfySocialNeedTwoExplorers = 1;
        public int DissatisfySocialNeedTwoExplorers => dissatisfySocialNeedTwoExplorers;
        
        [SerializeField]
        private int dissatisfySocialNeedMoreThanTwoExplorers;
        public int DissatisfySocialNeedMoreThanTwoExplorers => dissatisfySocialNeedMoreThanTwoExplorers;

        #endregion
        
        #region Satisfy Food Need
        
        [Header("Satisfy Food Need")]
        [SerializeField]
        private int satisfyFoodNeedPerFoodAmount = 1;
        public int SatisfyFoodNeedPerFoodAmount => satisfyFoodNeedPerFoodAmount;

        [SerializeField]
        private int foodToSatisfyFoodNeed = 1;
        public int FoodToSatisfyFoodNeed => foodToSatisfyFoodNeed;

        #endregion
        
        #region Fear
        
        [Header("Fear (Maximum Fire)")]
        [InfoBox("Maximum fire: If there is enough wood for the maximum fire, the fear changes accordingly")]
        [SerializeField]
        private int woodForMaximumFire = 5;
        public int WoodForMaximumFire => woodForMaximumFire;

        /// <summary>
        /// Used instead of the formula below once the wood covers the maximum fire. It is -5 by
        /// default.
        /// </summary>
        [SerializeField]
        private float maximumFireFearChange = -5;
        public float MaximumFireFearChange => maximumFireFearChange;
        
        [Header("Fear (Not enough wood for Maximum Fire)")]
        [InfoBox("If there is NOT enough wood for the maximum fire, the fear changes: noFireFearChange + fearChangePerRemainingWood * remainingWood")]
        [SerializeField]
        private float noFireFearChange = 25;
        public float NoFireFearChange => noFireFearChange;
        
        /// <summary>
        /// Negative, so each remaining piece of wood lowers the fear change from the no-fire base.
        /// </summary>
        [SerializeField]
        private float fearChangePerRemainingWood = -5;
        public float FearChangePerRemainingWood => fearChangePerRemainingWood;
        
        #endregion
    }
}
