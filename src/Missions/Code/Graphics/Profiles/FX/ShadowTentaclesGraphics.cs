/*
 * Runtime entry for ShadowTentaclesGraphicsData; Initialize and Update ignore the data and raise
 * no events, so it holds only the inherited Active flag.
 */
using System;

namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    [Serializable]
    public class ShadowTentaclesGraphics : GraphicsProfileEntry<ShadowTentaclesGraphicsData>
    {
        public override void Initialize(ShadowTentaclesGraphicsData data)
        {
        }
        
        public override void Update(ShadowTentaclesGraphicsData data)
        {
        }
    }
}
