/*
 * Feeds spiritual-upgrade progress from two game sources once dependency injection calls
 * Initialize. Medicine consumed by agents adds progress to the tree matching that medicine. Wood
 * burned in the fire adds the same amount to every tree type, scaled by a fire modifier. Both
 * subscriptions are tied to the scene's lifetime through AddToScene, and all progress goes through
 * ISpiritualUpgradesService, which applies its own multiplier.
 */
using System;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.SpiritualUpgrades
{
    public class SpiritualPointsInitializer : IInitializable
    {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(SpiritualPointsInitializer));
        private readonly ISpiritualUpgradesService _spiritualUpgradesService;
        private readonly IAgentService _agentService;
        private readonly Modifiers _modifiers;
        private readonly ITheFireService _theFireService;

        [Inject]
        public SpiritualPointsInitializer(ISpiritualUpgradesService spiritualUpgradesService, IAgentService agentService, Modifiers modifiers, ITheFireService theFireService)
        {
            _spiritualUpgradesService = spiritualUpgradesService;
            _agentService = agentService;
            _modifiers = modifiers;
            _theFireService = theFireService;
        }

        public void Initialize()
        {
            InitSpiritualUpgradeFromMedicine();
            InitSpiritualUpgradeFromTheFireWood();
        }

        private void InitSpiritualUpgradeFromMedicine()
        {
            // Uses the Observe helper on the active agents collection to listen to
            // medicine-consumed events, each delivered as a (medicine resource type, amount)
            // tuple.
            _agentService
                .ActiveAgents
                .Observe(agent => agent.OnMedicineConsumedAsObservable())
                .Subscribe(tuple =>
                {
                    var (medicineType, spendAmount) = tuple;

                    // ToSpiritualGroupType throws ArgumentOutOfRangeException for any resource
                    // other than the three medicines. For example, 2 red medicine gives
                    // IncrementProgress(Red, 2) before the service multiplier.
                    _spiritualUpgradesService.IncrementProgress(medicineType.ToSpiritualGroupType(), spendAmount);
                })
                .AddToScene();
        }

        private void InitSpiritualUpgradeFromTheFireWood()
        {
            // Each modifier change that leaves the per-wood gain positive is switched to a fresh
            // wood-consumed stream on the current fire's light, so only one wood subscription is
            // live. A change to zero or below is filtered out and leaves the previous stream
            // active.
            _modifiers.Buildings.TheFire.SpiritualPointsGainedPerWoodBurnedModifications
                .OnChangedAsObservable()
                .Where(_ => _modifiers.Buildings.TheFire.SpiritualPointsGainedPerWoodBurned > 0f)
                .Select(_ => _theFireService.TheFire.Light.OnWoodConsumedAsObservable())
                .Switch()
                .Where(consumedAmount => consumedAmount > 0)
                .Subscribe(consumedAmount =>
                {
                    // For example, 3 wood burned at 0.5 points per wood gives 1.5 points.
                    var spiritualPointsGained = consumedAmount * _modifiers.Buildings.TheFire.SpiritualPointsGainedPerWoodBurned;
                    // Guards the case above, where the modifier fell to zero or below after the
                    // wood stream was started, so no negative or zero progress is added.
                    if (spiritualPointsGained <= 0)
                    {
                        Logger.LogWarning($"Spiritual points gained from fire burning amount was {spiritualPointsGained}, which is not supposed to happen. Consumed amount: {consumedAmount}. Modifier: {_modifiers.Buildings.TheFire.SpiritualPointsGainedPerWoodBurned}");
                        return;
                    }

                    // Every enum value gets the full amount, including disabled trees. Types
                    // without a built tree are ignored by the service.
                    Enums.GetValues<SpiritualUpgradeTreeType>()
                        .ForEach(treeType => { _spiritualUpgradesService.IncrementProgress(treeType, spiritualPointsGained); });
                })
                .AddToScene();
        }
    }
}
