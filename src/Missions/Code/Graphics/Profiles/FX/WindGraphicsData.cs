/*
 * Serialized wind settings: one strength value, defaulting to 1 for newly created entries.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    [Serializable]
    public class WindGraphicsData : GraphicsProfileDataEntry
    {
        [SerializeField] public float strength = 1f;
        
        public float Strength => strength;
    }
}
