/*
 * Serializable snapshot of the riot value, stored in a private serialized field and exposed
 * read-only.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Tribe.Riot
{
    [Serializable]
    public class TribeRiotDto : IDto
    {
        [SerializeField] private float value;

        public float Value => value;

        public TribeRiotDto()
        {
        }   
        
        public TribeRiotDto(float value)
        {
            this.value = value;
        }
    }
}
