/*
 * Computes a decaying perk's decay so far and its remaining active ticks from how many ticks it
 * has been active.
 */
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Definitions
{
    public static class DecayablePerkDefinitionExtensions
    {
        public static float Decay(this IDecayablePerkDefinition decayable, int timeAlreadyActive)
        {
            // Only completed decay steps count: 25 ticks with 10-tick steps gives floor(2.5) = 2
            // steps of decay.
            return decayable.DecayPerTimeUnit * Mathf.FloorToInt((float) timeAlreadyActive / decayable.DecayTimeInTicks);
        }

        public static bool IsActive(this IDecayablePerkDefinition decayable, int timeAlreadyActive)
        {
            return decayable.ActiveTimeLeft(timeAlreadyActive) > 0;
        }
        
        public static int ActiveTimeLeft(this IDecayablePerkDefinition decayable, int timeAlreadyActive)
        {
            // Lifetime is the whole number of steps needed to use up StartingValue, rounded up,
            // times the step length; e.g. start 6, decay 2 per step, 10 ticks per step gives 30
            // ticks, so 18 remain after 12.
            return decayable.DecayTimeInTicks * Mathf.CeilToInt(decayable.StartingValue / decayable.DecayPerTimeUnit) - timeAlreadyActive; 
        }
    }
}
