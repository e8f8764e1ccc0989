/*
 * Serializable settings for one faction, with a single inspector switch that starts true and is
 * read through Enabled.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Factions
{
    [Serializable]
    public class FactionBalancing
    {
        [Header("Base")]
        [SerializeField]
        private bool enabled = true;
        public bool Enabled => enabled;
    }
}
