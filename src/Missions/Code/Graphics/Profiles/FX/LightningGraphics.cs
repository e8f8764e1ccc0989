/*
 * Runtime entry that copies ProbabilityPerTick from its data on both Initialize and Update; it
 * raises no event, so readers must poll the property.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    [Serializable]
    public class LightningGraphics : GraphicsProfileEntry<LightningGraphicsData>
    {
        public float ProbabilityPerTick { get; private set; }

        public override void Initialize(LightningGraphicsData data)
        {
            ProbabilityPerTick = data.ProbabilityPerTick;
        }
        
        public override void Update(LightningGraphicsData data)
        {
            ProbabilityPerTick = data.ProbabilityPerTick;
        }
    }
}
