/*
 * Serialized sunlight settings: a color picked without alpha and an intensity with no range limit,
 * both zero by default.
 */
using System;
using RALVALOR.Core.Models.Graphics.Profiles;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Light
{
    [Serializable]
    public class SunlightGraphicsData : GraphicsProfileDataEntry
    {
        [ColorUsage(false)] [SerializeField] public Color color;
        [SerializeField] public float intensity;
    }
}
