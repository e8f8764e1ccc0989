/*
 * Holds the balancing data for one act: the tick round it starts at, whether the current-act
 * window is shown, and the perks it grants. Unity's serializer fills the private fields through
 * the parameterless constructor, and code can use the other constructor.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Models.Acts
{
    [Serializable]
    public class ActDefinition : IActDefinition
    {
        [SerializeField]
        private int startsAtTick;

        [SerializeField]
        private bool showCurrentActWindow;

        [SerializeField]
        private List<PerkType> perks;

        public ActDefinition() { }
        
        public ActDefinition(int startsAtTick, bool showCurrentActWindow, List<PerkType> perks)
        {
            this.startsAtTick = startsAtTick;
            this.showCurrentActWindow = showCurrentActWindow;
            this.perks = perks;
        }

        /// <summary>
        /// ActService compares this with Tick.Round, both to switch acts and to pick the act after
        /// loading.
        /// </summary>
        public int StartsAtTick => startsAtTick;
        public bool ShowCurrentActWindow => showCurrentActWindow;
        /// <summary>
        /// Returns the serialized list itself, so edits made through it change this definition.
        /// </summary>
        public IList<PerkType> Perks => perks;
    }
}
