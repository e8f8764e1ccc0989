/*
 * Holds the serialized definitions of five acts, each built from a number, a flag and a list of
 * perk types, and exposes each one through a read-only property. Acts one and two come with perk
 * lists, while acts three to five start with empty lists. Since these are Unity-serialized fields,
 * the initializers only supply defaults; values saved in the inspector replace them when the
 * object is deserialized.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Acts
{
    [Serializable]
    public class ActsBalancing
    {
        /// <summary>
        /// Act one is the only act that passes false as the second argument; every later act passes
        /// true.
        /// </summary>
        [SerializeField]
        private ActDefinition one = new (1, false, new List<PerkType>
        {
            PerkType.ActOne_AFreshStart,
            PerkType.ActOne_ContentToBeAlive,
            PerkType.ActOne_ShockingPast,
            PerkType.ActOne_ThroughDarknessAndFog
        });
        
        [SerializeField]
        private ActDefinition two = new (4322, true, new List<PerkType>
        {
            PerkType.ActTwo_CostOfEfficiency,
            PerkType.ActTwo_ExpandingMinds,
            PerkType.ActTwo_Inspiration,
            PerkType.ActTwo_MakingHay,
            PerkType.ActTwo_TimeToInvest
        });

        [SerializeField]
        private ActDefinition three = new(9122, true, new List<PerkType>());

        [SerializeField]
        private ActDefinition four = new(13922, true, new List<PerkType>());
        
        /// <summary>
        /// NaughtyAttributes draws this warning above the field in the Unity inspector. The act
        /// five values have to be kept in step with the ComingBack event by hand.
        /// </summary>
        [InfoBox("Make sure to change the time of event ComingBack when you change Act 5 timings!", EInfoBoxType.Warning)]
        [SerializeField]
        private ActDefinition five = new(18722, true, new List<PerkType>());
        
        /// <summary>
        /// Each property returns the serialized instance itself, so callers see whatever the
        /// inspector data put into the field.
        /// </summary>
        public ActDefinition One => one;
        
        public ActDefinition Two => two;
        
        public ActDefinition Three => three;
        
        public ActDefinition Four => four;
        
        public ActDefinition Five => five;
    }
}
