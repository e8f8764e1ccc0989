/*
 * Holds one serialized flag, false by default, set when a locust hive is destroyed with the
 * Removed reason.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.Exterminator
{
    [Serializable]
    public class ExterminatorStateDto
    {
        public bool LocustHiveNotKilled
        {
            get => locustHiveNotKilled;
            set => locustHiveNotKilled = value;
        }

        [SerializeField] private bool locustHiveNotKilled;
    }
}
