/*
 * Serialized settings holding one per-tick probability, which defaults to 0.25 for a newly created
 * entry.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    [Serializable]
    public class LightningGraphicsData : GraphicsProfileDataEntry
    {
        [SerializeField] private float probabilityPerTick = 0.25f;

        public float ProbabilityPerTick => probabilityPerTick;
    }
}
