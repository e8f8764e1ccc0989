/*
 * Serializable snapshot of an antelope, written by Antelope.ToDto and read back in
 * AnimalService.Load through the animal factory. Unity serialization cannot store nullable values,
 * so the optional movement and animation each sit next to a has-flag. The getters turn a false
 * flag back into null.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    [Serializable]
    public class AntelopeDto : IDto<int>
    {
        [SerializeField] private int id;
        [SerializeField] private int herdId;
        [SerializeField] private int[] position;
        [SerializeField] private int health;
        [SerializeField] private int fullHealth;
        [SerializeField] private int meat;
        [SerializeField] private List<int> harvesters;
        /// <summary>
        /// Tells whether currentAnimation holds a real value or only the default placeholder.
        /// </summary>
        [SerializeField] private bool hasCurrentAnimation;
        [SerializeField] private AnimalAnimation currentAnimation;
        [SerializeField] private bool hasCurrentMovement;
        [SerializeField] private MovementDto currentMovement;

        /// <summary>
        /// Parameterless constructor lets a serializer create an instance before filling the
        /// fields.
        /// </summary>
        public AntelopeDto() { }
        
        public AntelopeDto(int id, int herdId, int[] position, int health, int fullHealth, int meat, List<int> harvesters,
            MovementDto? currentMovement, AnimalAnimation? currentAnimation)
        {
            this.id = id;
            this.herdId = herdId;
            this.position = position;
            this.health = health;
            this.fullHealth = fullHealth;
            this.meat = meat;
            this.harvesters = harvesters;
            this.meat = meat;
            this.hasCurrentMovement = currentMovement != null;
            this.currentMovement = currentMovement;
            this.hasCurrentAnimation = currentAnimation != null;
            // A null animation is stored as the enum default; the flag, not this value, decides
            // what the getter returns.
            this.currentAnimation = currentAnimation ?? default;
        }


        public int Id => id;
        public int HerdId => herdId;
        public int[] Position => position;
        public int Health => health;
        public int FullHealth => fullHealth;
        public int Meat => meat;
        public List<int> Harvesters => harvesters;
        /// <summary>
        /// A false flag reads back as null whatever currentMovement holds.
        /// </summary>
        public MovementDto? CurrentMovement => hasCurrentMovement ? currentMovement : null;
        public AnimalAnimation? CurrentAnimation => hasCurrentAnimation ? currentAnimation : null;

    }
}
