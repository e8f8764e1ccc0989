/*
 * Serialized excavation task values. The property for the per-worker rate converts the daily
 * progress value into a per-hour amount.
 */
using System;
using NaughtyAttributes;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.Excavation
{
    [Serializable]
    public class ExcavationTaskBalancing
    {
        /// <summary>
        /// NaughtyAttributes shows an info box and locks this field in the inspector.
        /// `AllowNesting` lets those drawers work inside a nested serializable class.
        /// </summary>
        [SerializeField, InfoBox("Must be changed in code."), AllowNesting, ReadOnly]
        private int excavationStepTicks = 20;

        [SerializeField] private float dailyProgressPerWorker = 0.5f;
        [SerializeField] private int relicsPerExcavation = 1;

        [SerializeField, Header("Resource production")]
        private float medicineToTake = 5;
        [SerializeField] private float copperToTake = 1;

        public int ExcavationStepTicks => excavationStepTicks;
        /// <summary>
        /// Divides the daily value by 24: the default 0.5 gives about 0.0208 per worker.
        /// </summary>
        public float ProductionPerWorker => dailyProgressPerWorker / 24;
        public int RelicsPerExcavation => relicsPerExcavation;

        public float MedicineToTake => medicineToTake;
        public float CopperToTake => copperToTake;
    }
}
