/*
 * Holds one serialized flag, false by default, telling whether a tribe member went into shock
 * since the last eclipse started.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Achievements.Unlocking.Definitions.DarknessWillNotBreakUs
{
    [Serializable]
    public class DarknessWillNotBreakUsStateDto
    {
        public bool TribeMemberWentIntoShock
        {
            get => tribeMemberWentIntoShock;
            set => tribeMemberWentIntoShock = value;
        }

        [SerializeField] private bool tribeMemberWentIntoShock;
    }
}
