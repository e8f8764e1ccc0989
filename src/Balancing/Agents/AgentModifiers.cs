/*
 * Gathers the agent modifier groups into one object that Unity serializes, one private field per
 * group, each published through a getter-only property. Every field is given a fresh instance by
 * its initializer, so an object built in code starts with no null group. Unity then overwrites
 * these instances with deserialized data where it exists. Each getter hands out the stored
 * instance rather than a copy. Any changes made through a property therefore land in this object's
 * group, and later readers of the same property see them.
 */
using System;
using RALVALOR.Core.Balancings.Agents.AutoResourceProduction;
using RALVALOR.Core.Balancings.Agents.Behaviour;
using RALVALOR.Core.Balancings.Agents.Disappearing;
using RALVALOR.Core.Balancings.Agents.Discontent;
using RALVALOR.Core.Balancings.Agents.Exploration;
using RALVALOR.Core.Balancings.Agents.Fear;
using RALVALOR.Core.Balancings.Agents.Interactions;
using RALVALOR.Core.Balancings.Agents.MedicineConsumption;
using RALVALOR.Core.Balancings.Agents.Movement;
using RALVALOR.Core.Balancings.Agents.Needs;
using RALVALOR.Core.Balancings.Agents.Opinions;
using RALVALOR.Core.Balancings.Agents.Personality;
using RALVALOR.Core.Balancings.Agents.Ritual;
using RALVALOR.Core.Balancings.Agents.Sickness;
using RALVALOR.Core.Balancings.Agents.SpiritualUpgrades;
using RALVALOR.Core.Balancings.Agents.Variation;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents
{
    [Serializable]
    public class AgentModifiers
    {
        /// <summary>
        /// The explicit `new AgentMovementModifiers()` form and the target-typed `new ()` on the
        /// discontent field below build the same thing. Either style works for adding a group, as
        /// long as it has a parameterless constructor.
        /// </summary>
        [SerializeField] private AgentMovementModifiers movement = new AgentMovementModifiers();
        [SerializeField] private AgentExplorationModifiers exploration = new AgentExplorationModifiers();
        [SerializeField] private AgentInteractionModifiers interactions = new AgentInteractionModifiers();
        [SerializeField] private AgentFearModifiers fear = new AgentFearModifiers();
        [SerializeField] private AgentDiscontentModifiers discontent = new ();
        [SerializeField] private AgentNeedsModifiers needs = new AgentNeedsModifiers();
        [SerializeField] private AgentBasicTraitsModifiers basicTraits = new AgentBasicTraitsModifiers();
        [SerializeField] private AgentBehaviourModifiers behaviour = new AgentBehaviourModifiers();
        [SerializeField] private AgentOpinionsModifiers opinions = new AgentOpinionsModifiers();
        [SerializeField] private AgentMedicineModifiers medicine = new AgentMedicineModifiers();
        [SerializeField] private AgentRitualModifiers ritual = new AgentRitualModifiers();
        [SerializeField] private AgentVariationModifiers variation = new AgentVariationModifiers();
        [SerializeField] private AgentSpiritualUpgradesModifiers spiritualUpgrades = new AgentSpiritualUpgradesModifiers();
        [SerializeField] private AgentDisappearingModifiers disappearing = new AgentDisappearingModifiers();
        /// <summary>
        /// This initializer spans two lines but is still a single field with its own default
        /// instance.
        /// </summary>
        [SerializeField] private AgentResourceAutoProductionModifiers autoResourceProduction =
            new AgentResourceAutoProductionModifiers();
        [SerializeField] private AgentSicknessModifiers sickness = new AgentSicknessModifiers();
        /// <summary>
        /// Adding a new group takes both a serialized field with an initializer and a matching
        /// getter here. Without the `[SerializeField]` field, Unity would neither save nor show it.
        /// </summary>
        public AgentMovementModifiers Movement => movement;
        public AgentExplorationModifiers Exploration => exploration;
        public AgentInteractionModifiers Interactions => interactions;
        public AgentFearModifiers Fear => fear;
        public AgentDiscontentModifiers Discontent => discontent;
        public AgentNeedsModifiers Needs => needs;
        public AgentBasicTraitsModifiers BasicTraits => basicTraits;
        public AgentBehaviourModifiers Behaviour => behaviour;
        public AgentOpinionsModifiers Opinions => opinions;
        public AgentMedicineModifiers Medicine => medicine;
        public AgentRitualModifiers Ritual => ritual;
        public AgentVariationModifiers Variation => variation;
        public AgentSpiritualUpgradesModifiers SpiritualUpgrades => spiritualUpgrades;

        /// <summary>
        /// Disappearing, AutoResourceProduction and Sickness follow the same field-plus-getter
        /// pattern as the properties above.
        /// </summary>
        public AgentDisappearingModifiers Disappearing => disappearing;

        public AgentResourceAutoProductionModifiers AutoResourceProduction => autoResourceProduction;

        public AgentSicknessModifiers Sickness => sickness;
    }
}
