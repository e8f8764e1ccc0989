/*
 * Modifiers for the spirit lodge: they tag the shared building modifiers with
 * BuildingType.SpiritLodge and group three serialized sections, namely the task modifiers, the
 * ritual modifiers and the per-medicine daily consumption modifiers. Each section is created by
 * its field initializer and exposed read-only.
 */
using RALVALOR.Core.Balancings.Buildings.SpiritLodge.DailyConsumption;
using RALVALOR.Core.Models.Buildings;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Buildings.SpiritLodge
{
    [System.Serializable]
    public class SpiritLodgeModifiers : BuildingModifiers
    {
        [SerializeField] private SpiritLodgeTaskModifiers task = new();

        public SpiritLodgeTaskModifiers Task => task;

        [SerializeField] private RitualModifiers ritual = new();

        public RitualModifiers Ritual => ritual;

        [SerializeField] private DailyConsumptionsModifiers dailyConsumptions = new();

        public DailyConsumptionsModifiers DailyConsumptions => dailyConsumptions;

        public SpiritLodgeModifiers() : base(BuildingType.SpiritLodge)
        {
        }
    }
}
