/*
 * Serializable snapshot of a locust hive that holds its id, position, health and maximum health
 * for saving.
 */
using System;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Locust.Hives {

    [Serializable]
    public class LocustHiveDto : IDto<int> {
        [SerializeField]
        private int    id;
        [SerializeField]
        private int[]  position;
        [SerializeField]
        private float  health;
        [SerializeField]
        private float  maxHealth;

        public LocustHiveDto(Position position, float maxHealth, float health, int id) {
            // The position is stored as an int array through ToDto and rebuilt by Position.Of when
            // read.
            this.position  = position.ToDto();
            this.health    = health;
            this.maxHealth = maxHealth;
            this.id        = id;
        }
        /// <summary>
        /// Leaves all fields at their default values.
        /// </summary>
        public LocustHiveDto() { }

        public Position Position => Position.Of(position);
        public float    Health   => health;
        public float    MaxHealth => maxHealth;
        public int      Id       => id;

    }

}
