/*
 * Serializable holder with one configured definition per perk type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RALVALOR.Core.Models.Journeys.Perks.Types;

namespace RALVALOR.Core.Models.Journeys.Perks {
    [Serializable]
    public class JourneyItemDefinitions {
        [SerializeField] private SledgeHammersJourneyItemPerk sledgeHammers;
        [SerializeField] private BoarSkullJourneyItemPerk boarSkull;
        [SerializeField] private PetrifiedFireJourneyItemPerk petrifiedFire;
        [SerializeField] private RelaxingHerbsJourneyItemPerk relaxingHerbs;
        [SerializeField] private RegalCloakJourneyItemPerk regalCloak;
        [SerializeField] private TheSkyDiskJourneyItemPerk theSkyDisk;

        /// <summary>
        /// Allocates a new list on each access, always in field order: sledge hammers, boar skull,
        /// petrified fire, relaxing herbs, regal cloak, the sky disk.
        /// </summary>
        public IList<IJourneyItemPerkDefinition> Definitions => new List<IJourneyItemPerkDefinition> {sledgeHammers, boarSkull, petrifiedFire, relaxingHerbs, regalCloak, theSkyDisk};
    }
}
