/*
 * Serialized ambient color, picked in the Inspector without alpha and as an HDR color.
 */
using System;
using RALVALOR.Core.Models.Graphics.Profiles;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Light
{
    [Serializable]
    public class EnvironmentLightingGraphicsData : GraphicsProfileDataEntry
    {
        [ColorUsage(false, true)] [SerializeField] public Color ambientColor;
    }
}
