/*
 * Groups the settings for six faction types with one update interval counted in ticks. Each
 * faction has its own FactionBalancing, created when the field is initialised, so the inspector
 * always has an object to edit. GetForType maps a FactionType value to the matching stored
 * instance.
 */
using System;
using RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Factions
{
    [Serializable]
    public class FactionsBalancing
    {
        [Header("Factions")]
        [SerializeField]
        private int factionUpdateFrequencyInTicks = 20;

        public int UpdateFrequency => factionUpdateFrequencyInTicks;

        [Header("Spiritual")]
        [SerializeField]
        private FactionBalancing greenFaithFaction = new FactionBalancing();
        [SerializeField]
        private FactionBalancing yellowFaithFaction = new FactionBalancing();

        [Header("Philosophical")]
        [SerializeField]
        private FactionBalancing controlFaction = new FactionBalancing();
        [SerializeField]
        private FactionBalancing freedomFaction = new FactionBalancing();
        [SerializeField]
        private FactionBalancing improvementFaction = new FactionBalancing();
        [SerializeField]
        private FactionBalancing protectionFaction = new FactionBalancing();

        /// <summary>
        /// Returns the stored reference itself, so every caller asking for the same type gets one
        /// shared object.
        /// </summary>
        public FactionBalancing GetForType(FactionType factionType)
        {
            switch (factionType)
            {
                case FactionType.GreenFaith:
                    return greenFaithFaction;
                case FactionType.YellowFaith:
                    return yellowFaithFaction;
                case FactionType.Control:
                    return controlFaction;
                case FactionType.Freedom:
                    return freedomFaction;
                case FactionType.Improvement:
                    return improvementFaction;
                case FactionType.Protection:
                    return protectionFaction;
            }

            // Reached by any FactionType value that has no case above, including integers cast to
            // the enum.
            throw new ArgumentOutOfRangeException(nameof(factionType), factionType, null);
        }
    }
}
