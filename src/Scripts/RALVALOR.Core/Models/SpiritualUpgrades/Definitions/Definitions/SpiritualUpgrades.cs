/*
 * Holds the serialized configuration of the yellow, red and green upgrade groups and turns them
 * into SpiritualUpgradesTree objects. Each group inherits an enabled flag and a cost list from
 * UpgradesBase and adds its own definition fields. Trees reads these fields on every access,
 * filters the basic and relic definitions through ToList, and wraps each group in a tree. The red
 * tree is built with two empty lists and a null final upgrade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Yellow;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Red;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Models.Tiles;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions
{
    /// <summary>
    /// Root of the serialized data, with one nested object per colour; all three are created with
    /// new() so none starts out null.
    /// </summary>
    [Serializable]
    public class SpiritualUpgrades
    {
        [SerializeField] private YellowSpiritualUpgrades yellow = new();
        [SerializeField] private RedSpiritualUpgrades red = new();
        [SerializeField] private GreenSpiritualUpgrades green = new();

        /// <summary>
        /// Hands out green's final upgrade directly, without checking its IsEnabled or
        /// green.enabled.
        /// </summary>
        public TwiceBornUpgrade TwiceBornUpgrade => green.twiceBornUpgrade;

        /// <summary>
        /// Builds a new dictionary and new trees on each get, so changes a caller makes to the
        /// result are not kept. The order of definitions in each list follows the argument order.
        /// Final upgrades skip the IsEnabled filter, and the group's enabled flag is passed through
        /// as the tree's Enabled value.
        /// </summary>
        public IDictionary<SpiritualUpgradeTreeType, SpiritualUpgradesTree> Trees => new Dictionary<SpiritualUpgradeTreeType, SpiritualUpgradesTree>
            {
                {
                    SpiritualUpgradeTreeType.Yellow, new SpiritualUpgradesTree(
                        yellow.costs,
                        ToList(
                            yellow.disciplineAndOrder,
                            yellow.feedingTheFeeble,
                            yellow.focusCarcosa,
                            yellow.mushroomOvergrowth,
                            yellow.theShepherdTakesCare,
                            yellow.whispersInTheDark
                        ),
                        ToList(
                            yellow.cultistMindset,
                            yellow.fungalGland,
                            yellow.fungoidEnhancements,
                            yellow.shepherdsGateway
                        ),
                        yellow.slavesToTheYellowKing,
                        yellow.enabled
                    )
                },
                {
                    SpiritualUpgradeTreeType.Red, new SpiritualUpgradesTree(
                        red.costs,
                        ToList(),
                        ToList(),
                        null,
                        red.enabled
                    )
                },
                {
                    SpiritualUpgradeTreeType.Green, new SpiritualUpgradesTree(
                        green.costs,
                        ToList(
                            green.disorderAndFreedom,
                            green.fermentedFruit,
                            green.guidingTheWay,
                            green.healingFrenzy,
                            green.liveAndLetLive,
                            green.musicAndPlay
                        ),
                        ToList(
                            green.consoledPsyche,
                            green.eusebianFields,
                            green.joyousBrawlers,
                            green.spiritsOfTheForest,
                            green.wildReproduction
                        ),
                        green.twiceBornUpgrade,
                        green.enabled
                    )
                }
            };

        /// <summary>
        /// Keeps only definitions whose IsEnabled is true, preserving argument order. If
        /// yellow.fungalGland were disabled, the yellow relic list would hold three entries. Called
        /// with no arguments, it returns an empty list.
        /// </summary>
        private static IList<ISpiritualUpgradeDefinition> ToList(params SpiritualUpgradeDefinition[] definitions)
        {
            return definitions
                .Where(definition => definition.IsEnabled)
                .Cast<ISpiritualUpgradeDefinition>()
                .ToList();
        }

        /// <summary>
        /// Settings shared by every group; enabled defaults to true, and costs feeds
        /// SpiritualUpgradeTreeCosts when a tree is built.
        /// </summary>
        [Serializable]
        public abstract class UpgradesBase
        {
            [Header("Base")]
            [SerializeField] public bool enabled = true;
            [SerializeField] public List<SpiritualUpgradeTreeCost> costs = new();
        }

        /// <summary>
        /// Six basic, four relic and one final upgrade, each matching the argument it fills in
        /// Trees.
        /// </summary>
        [Serializable]
        public class YellowSpiritualUpgrades : UpgradesBase
        {
            // Basic upgrades
            [Header("Basic upgrades")]
            [SerializeField] public DisciplineAndOrder disciplineAndOrder = new();
            [SerializeField] public FeedingTheFeeble feedingTheFeeble = new();
            [SerializeField] public FocusCarcosa focusCarcosa = new();
            [SerializeField] public MushroomOvergrowth mushroomOvergrowth = new();
            [SerializeField] public TheShepherdTakesCare theShepherdTakesCare = new();
            [SerializeField] public WhispersInTheDark whispersInTheDark = new();

            // Relic upgrades
            [Header("Relic upgrades")]
            [SerializeField] public CultistMindset cultistMindset = new();
            [SerializeField] public FungalGland fungalGland = new();
            [SerializeField] public FungoidEnhancements fungoidEnhancements = new();
            [SerializeField] public ShepherdsGateway shepherdsGateway = new();

            // Final upgrades
            [Header("Final Upgrades")]
            [SerializeField] public SlavesToTheYellowKing slavesToTheYellowKing = new();
        }

        /// <summary>
        /// None of these fields is passed to Trees, so the red tree's lists stay empty whatever
        /// these definitions hold.
        /// </summary>
        [Serializable]
        public class RedSpiritualUpgrades : UpgradesBase
        {
            // Not implemented
            [Header("Not implemented")]
            [SerializeField] public NoBetrayalInDeed noBetrayalInDeed = new();
            [SerializeField] public NoBetrayalInWord noBetrayalInWord = new();
            [SerializeField] public NoBetrayalInThought noBetrayalInThought = new();
            [SerializeField] public KissOfDeath kissOfDeath = new();
            [SerializeField] public PleasureDens pleasureDens = new();
            [SerializeField] public ComfortablyNumb comfortablyNumb = new();
            [SerializeField] public ChildrenToTheMother childrenToTheMother = new();
            [SerializeField] public FreeOfPain freeOfPain = new();
            [SerializeField] public WarmAndSafe warmAndSafe = new();
            [SerializeField] public LessShame lessShame = new();
            [SerializeField] public LoveLetLoose loveLetLoose = new();
        }

        /// <summary>
        /// Six basic, five relic and one final upgrade; the final one is also exposed through the
        /// TwiceBornUpgrade property.
        /// </summary>
        [Serializable]
        public class GreenSpiritualUpgrades : UpgradesBase
        {
            // Basic upgrades
            [Header("Basic upgrades")]
            [SerializeField] public DisorderAndFreedom disorderAndFreedom = new();
            [SerializeField] public FermentedFruit fermentedFruit = new();
            [SerializeField] public GuidingTheWay guidingTheWay = new();
            [SerializeField] public HealingFrenzy healingFrenzy = new();
            [SerializeField] public LiveAndLetLive liveAndLetLive = new();
            [SerializeField] public MusicAndPlay musicAndPlay = new();

            // Relic upgrades
            [Header("Relic upgrades")]
            [SerializeField] public ConsoledPsyche consoledPsyche = new();
            [SerializeField] public EusebianFields eusebianFields = new();
            [SerializeField] public JoyousBrawlers joyousBrawlers = new();
            [SerializeField] public SpiritsOfTheForest spiritsOfTheForest = new();
            [SerializeField] public WildReproduction wildReproduction = new();

            // Final upgrades
            [Header("Final Upgrades")]
            [SerializeField] public TwiceBornUpgrade twiceBornUpgrade = new();
        }
    }

    /// <summary>
    /// Read-only view of one group: costs, basic and relic definitions, an optional final upgrade
    /// and an enabled flag.
    /// </summary>
    public class SpiritualUpgradesTree
    {
        public SpiritualUpgradesTree(
            IList<SpiritualUpgradeTreeCost> costs,
            IList<ISpiritualUpgradeDefinition> basicUpgrades,
            IList<ISpiritualUpgradeDefinition> relicUpgrades,
            ISpiritualUpgradeDefinition finalUpgrade,
            bool enabled
        )
        {
            // The raw cost list is wrapped here, so each access to Trees also creates a new
            // SpiritualUpgradeTreeCosts.
            Costs = new SpiritualUpgradeTreeCosts(costs);
            // The lists are stored by reference, not copied.
            BasicUpgrades = basicUpgrades;
            RelicUpgrades = relicUpgrades;
            // May be null, as it is for the red tree, so readers must check it before use.
            FinalUpgrade = finalUpgrade;
            Enabled = enabled;
        }


        public SpiritualUpgradeTreeCosts Costs { get; }
        public IList<ISpiritualUpgradeDefinition> BasicUpgrades { get; }
        public IList<ISpiritualUpgradeDefinition> RelicUpgrades { get; }
        public ISpiritualUpgradeDefinition FinalUpgrade { get; }
        public bool Enabled { get; }
    }
}
