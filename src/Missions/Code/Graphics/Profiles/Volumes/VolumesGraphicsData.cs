/*
 * Serialized weight for one volume, zero by default, with no range limit.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles.Volumes
{
    [Serializable]
    public class VolumesGraphicsData : GraphicsProfileDataEntry
    {
        [SerializeField] public float weight;

        public float Weight => weight;
    }
}
