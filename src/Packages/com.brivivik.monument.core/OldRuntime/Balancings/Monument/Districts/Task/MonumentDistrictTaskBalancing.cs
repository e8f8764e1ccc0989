/*
 * Holds the district task timing: building a construct takes 20 ticks by default and at most 10
 * resources are carried at once by default, both stored as serialized fields with read-only
 * accessors.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Monument.Districts.Task
{
    [Serializable]
    public class MonumentDistrictTaskBalancing
    {
        [Header("Building")]
        [SerializeField]
        private int buildConstructTimeInTicks = 20;

        [SerializeField]
        private int maxResourcesToCarryAtOnce = 10;

        public int BuildConstructTimeInTicks => buildConstructTimeInTicks;
        public int MaxResourcesToCarryAtOnce => maxResourcesToCarryAtOnce;
    }
}
