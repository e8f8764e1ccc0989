/*
 * A serializable, inspector-editable base for one conflict type. It holds the two opposing
 * factions, a background, an enabled flag, the total duration, the number of steps and the
 * fighting length in ticks. Subclasses supply the conflict type and the rule that decides whether
 * the conflict advances in a given environment.
 */
using System;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.InnerConflict.Definitions
{
    [Serializable]
    public abstract class ConflictDefinition : IConflictDefinition
    {
        [SerializeField] private FactionType firstFaction;
        [SerializeField] private FactionType secondFaction;
        [SerializeField] private BackgroundId background;
        
        [Header("Base")]
        [SerializeField] private bool enabled = true;
        /// <summary>
        /// The default works out as 24 * 12 * 5 = 1440.
        /// </summary>
        [SerializeField] private int duration = 24 * 12 * 5;
        [SerializeField] private int steps = 6; // May not be more than 6! Or change conflict ui
        
        [Header("Fighting")]
        [SerializeField] private int fightingDurationInTicks = 24 * 20;

        public FactionType FirstFaction => firstFaction;
        public FactionType SecondFaction => secondFaction;
        public BackgroundId Background => background;
        public int Duration => duration;
        public int Steps => steps;
        public bool IsEnabled => enabled;
        public int FightingDurationInTicks => fightingDurationInTicks;

        /// <summary>
        /// Each subclass decides, using only what the environment exposes, whether the conflict
        /// should advance.
        /// </summary>
        public abstract bool ShouldProgress(IInnerConflictEnvironment environment);

        public abstract InnerConflictType Type { get; }
    }
}
