/*
 * Serializable inner conflict settings in three groups. Scoring holds the points needed to win.
 * Progress holds the amount needed to start a conflict and two factors. Brawling holds a duration
 * in ticks and a chance.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.InnerConflicts
{
    [Serializable]
    public class InnerConflictBalancing
    {
        #region Scoring
        
        [Header("Scoring")]
        [SerializeField]
        private int pointsToWin = 6;
        public int PointsToWin => pointsToWin;

        #endregion
        
        #region Progress
        
        [Header("Progress")]
        [SerializeField]
        private float progressForConflictStart = 100;
        public float ProgressForConflictStart => progressForConflictStart;
        
        [SerializeField]
        private float cohesionFactor = 0.1f;
        public float CohesionFactor => cohesionFactor;
        
        [SerializeField]
        private float factionSizeFactor = 0.05f;
        public float FactionSizeFactor => factionSizeFactor;

        #endregion

        #region Brawling
        
        [Header("Brawling")]
        [SerializeField]
        private int brawlingDurationInTicks = 3;
        public int BrawlingDurationInTicks => brawlingDurationInTicks;

        /// <summary>
        /// Default 0.1. No range attribute keeps it between 0 and 1.
        /// </summary>
        [SerializeField]
        private float brawlingChance = 0.1f;
        public float BrawlingChance => brawlingChance;
        
        #endregion
    }
}
