/*
 * Serialized rain settings that add nothing beyond the inherited active flag.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Weather
{
    [Serializable]
    public class RainGraphicsData : GraphicsProfileDataEntry
    {
    }
}
