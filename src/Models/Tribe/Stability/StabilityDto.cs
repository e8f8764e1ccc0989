/*
 * Serializable snapshot of stability. Unlike panic and riot, the value is an int, so any
 * fractional stability cannot be stored here.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Stability
{
    [Serializable]
    public class StabilityDto : IDto
    {
        [SerializeField] private int value;
        
        public int Value => value;

        public StabilityDto()
        {
        }        
        
        public StabilityDto(int value)
        {
            this.value = value;
        }
    }
}
