/*
 * Serializable animal data: an id counter and lists of herd and antelope DTOs, initialised empty
 * so a new instance holds no null lists.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Animals;
using UnityEngine;

namespace RALVALOR.Core.Persistence
{
    [Serializable]
    public class AnimalsDto
    {
        [SerializeField]
        public int nextId;

        [SerializeField]
        public List<HerdDto> herds = new();

        [SerializeField]
        public List<AntelopeDto> antelopes = new();
    }
}
