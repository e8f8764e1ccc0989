/*
 * Wraps the serialized herd modifier group for animals and exposes it as a read-only property.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Animals
{
    [Serializable]
    public class AnimalsModifiers
    {
        [SerializeField] private HerdModifiers herd = new();

        public HerdModifiers Herd => herd;
    }
}
