/*
 * Holds a herd's capacity, initial member count and radius, with a serializable mirror that ToDto
 * fills and AnimalService.Load reads back.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Animals
{
    public class HerdSize
    {
        public HerdSize(int capacity, int initialSize, int radius)
        {
            Capacity = capacity;
            InitialSize = initialSize;
            Radius = radius;
        }

        /// <summary>
        /// Herd stops counting toward new spawns while its member count equals this.
        /// </summary>
        public int Capacity { get; }
        public int InitialSize { get; }
        /// <summary>
        /// Used in full for movement bounds and the flight ring, and halved by integer division for
        /// the initial spawn area.
        /// </summary>
        public int Radius { get; }
        
        public HerdSizeDto ToDto() => new(Capacity, InitialSize, Radius);
    }

    [Serializable]
    public class HerdSizeDto
    {
        [SerializeField] private int capacity;
        [SerializeField] private int initialSize;
        [SerializeField] private int radius;

        public HerdSizeDto(int capacity, int initialSize, int radius)
        {
            this.capacity = capacity;
            this.initialSize = initialSize;
            this.radius = radius;
        }

        public int Capacity => capacity;
        public int InitialSize => initialSize;
        public int Radius => radius;
    }
}
