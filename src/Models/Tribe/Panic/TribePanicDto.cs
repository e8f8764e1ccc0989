/*
 * Serializable snapshot of the panic value. The private field is marked for serialization while
 * the public property keeps it read-only to other code.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Panic
{
    [Serializable]
    public class TribePanicDto : IDto
    {
        [SerializeField] private float value;

        public float Value => value;

        public TribePanicDto()
        {
        }   
        
        public TribePanicDto(float value)
        {
            this.value = value;
        }
    }
}
