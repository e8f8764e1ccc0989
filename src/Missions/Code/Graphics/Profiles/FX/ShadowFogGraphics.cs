/*
 * Runtime entry for ShadowFogGraphicsData whose Initialize and Update both ignore the data and
 * raise no events.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    [Serializable]
    public class ShadowFogGraphics : GraphicsProfileEntry<ShadowFogGraphicsData>
    {
        public override void Initialize(ShadowFogGraphicsData data)
        {
        }
        
        public override void Update(ShadowFogGraphicsData data)
        {
        }
    }
}
