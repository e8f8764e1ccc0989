/*
 * Collects the settings that decide which kind of regular event is picked: category chances for
 * common versus rare events, a per-act table of outcome probabilities split into normal and
 * disaster variants, and the inputs for a simulation run. Callers read the category values through
 * the properties and fetch one ActSpecificEventProbabilities from GetProbabilitiesForAct by act
 * and disaster flag. StartSimulation passes this instance itself, not a copy of its values, to a
 * RegularEventCalculatorSimulator, together with the simulation count and the disaster fraction.
 */
using System;
using NaughtyAttributes;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Messages.Events.Types.Regular;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Messages.Events
{
    [Serializable]
    public class EventProbabilityBalancing : IEventProbabilityBalancing
    {
        /// <summary>
        /// These six floats have no initializers, so they are 0 unless serialized data sets them.
        /// The class only stores them; raising the rare chance, capping it and resetting after a
        /// rare roll all happen outside this class.
        /// </summary>
        [Header("Category Probabilities")]
        [SerializeField, Tooltip("The starting chance that a common event will be picked.")]
        private float commonEventP;

        [SerializeField, Tooltip("The starting chance that a rare event will be picked.")]
        private float rareEventP;

        [SerializeField, Tooltip("How much the rare event chance increases each common event roll.")]
        private float rareEventPIncrease;

        [SerializeField, Tooltip("The limit to how large the rare chance can get.")]
        private float maxRareEventP;

        [SerializeField, Tooltip("Chance for a common event after rolling a rare event.")]
        private float commonEventResetP;

        [SerializeField, Tooltip("Chance for a rare event after rolling a rare event.")]
        private float rareEventResetP;

        [Header("Acts")]
        [SerializeField]
        private ActSpecificEventProbabilities act1 = new();

        [SerializeField]
        private ActSpecificEventProbabilities act1Disaster = new();

        [SerializeField]
        private ActSpecificEventProbabilities act2 = new();

        [SerializeField]
        private ActSpecificEventProbabilities act2Disaster = new();

        [SerializeField]
        private ActSpecificEventProbabilities act3 = new();

        [SerializeField]
        private ActSpecificEventProbabilities act3Disaster = new();

        [SerializeField]
        private ActSpecificEventProbabilities act4 = new();

        [SerializeField]
        private ActSpecificEventProbabilities act4Disaster = new();

        [SerializeField]
        private ActSpecificEventProbabilities act5 = new();

        [SerializeField]
        private ActSpecificEventProbabilities act5Disaster = new();

        [Header("Simulation")]
        [SerializeField, Tooltip("How many events should be displayed each iteration")]
        private int eventsToSimulate = 50;
        
        /// <summary>
        /// The Range attribute limits the inspector value to the interval 0 to 1; the value is
        /// passed unchanged to the simulator alongside eventsToSimulate.
        /// </summary>
        [SerializeField, Range(0f, 1f), Tooltip("What is the fraction of ticks for each act that should be considered a disaster"), InfoBox("This fraction is only an approximation of the average disaster length per act. If new disasters are added or changed, this value should be reevaluated.")]
        private float disasterFraction = 0.1f;
        
        public float CommonEventP => commonEventP;
        public float RareEventP => rareEventP;
        public float RareEventPIncrease => rareEventPIncrease;
        public float MaxRareEventP => maxRareEventP;
        public float CommonEventResetP => commonEventResetP;
        public float RareEventResetP => rareEventResetP;

        public void StartSimulation()
        {
            // A new simulator is built on every call, so no simulator instance is reused between
            // runs.
            var simulator = new RegularEventCalculatorSimulator(this);
            simulator.StartSimulation(eventsToSimulate, disasterFraction);
        }

        /// <summary>
        /// The ten arms cover both bool values for every act, so the discard arm is reached only by
        /// an ActId outside One to Five; it then throws ArgumentOutOfRangeException naming act.
        /// Example: (ActId.Three, true) returns act3Disaster.
        /// </summary>
        public IActSpecificEventProbabilities GetProbabilitiesForAct(ActId act, bool isDisaster) => (act, isDisaster) switch
        {
            (ActId.One, false) => act1,
            (ActId.One, true) => act1Disaster,
            (ActId.Two, false) => act2,
            (ActId.Two, true) => act2Disaster,
            (ActId.Three, false) => act3,
            (ActId.Three, true) => act3Disaster,
            (ActId.Four, false) => act4,
            (ActId.Four, true) => act4Disaster,
            (ActId.Five, false) => act5,
            (ActId.Five, true) => act5Disaster,
            _ => throw new ArgumentOutOfRangeException(nameof(act), act, null)
        };
    }
}
