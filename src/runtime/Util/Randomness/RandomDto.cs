/*
 * Wraps one UnityEngine.Random.State in a serialized field so it can be written with the save game
 * and read back through State.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Util.Randomness
{
    [Serializable]
    public class RandomDto : IDto
    {
        [SerializeField] private UnityEngine.Random.State state;

        public RandomDto()
        {
        }

        public RandomDto(UnityEngine.Random.State state)
        {
            this.state = state;
        }

        public UnityEngine.Random.State State => state;
    }
}
