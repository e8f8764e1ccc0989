/*
 * Serializable disaster settings: a locust block created when the field is initialised, and the
 * perk type used for a locust wave, which defaults to LocustDisasterWave.
 */
using System;
using RALVALOR.Core.Balancings.Disasters.Locust;
using RALVALOR.Core.Models.Perks.Definitions;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Disasters
{
    [Serializable]
    public class DisastersBalancing
    {
        [SerializeField]
        private LocustBalancing locust = new LocustBalancing();
        public LocustBalancing Locust => locust;

        [SerializeField]
        private PerkType wavePerk = PerkType.LocustDisasterWave;
        public PerkType WavePerk => wavePerk;
    }
}
