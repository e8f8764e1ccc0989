/*
 * Serializable holder for one tribe growth float, kept in a Unity-serialized private field and
 * exposed read-only through Value.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Growth
{
    [Serializable]
    public class TribeGrowthDto : IDto
    {
        [SerializeField] private float value;

        public TribeGrowthDto() { }
        public TribeGrowthDto(float value) => this.value = value;
        public float Value => value;
    }
}
