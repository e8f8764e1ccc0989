/*
 * Runtime entry for RainGraphicsData whose Initialize and Update ignore the data and raise no
 * events.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Weather
{
    [Serializable]
    public class RainGraphics : GraphicsProfileEntry<RainGraphicsData>
    {
        public override void Initialize(RainGraphicsData data)
        {
        }
        
        public override void Update(RainGraphicsData data)
        {
        }
    }
}
