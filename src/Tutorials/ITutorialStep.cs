/*
 * A tutorial step with its position index, id and conditions, a check that all conditions are
 * fulfilled, and an Initialize that takes a context and returns an IDisposable.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Tutorials.Conditions;

namespace RALVALOR.Core.Models.Tutorials
{
    /// <summary>
    /// Ids take implicit values from 0 (Stockpile) to 7 (Outro), and each name starts with the
    /// EarlyGameBasics prefix.
    /// </summary>
    public enum TutorialStepId
    {
        EarlyGameBasics_Stockpile, 
        EarlyGameBasics_Granary,
        EarlyGameBasics_LumberCamp,
        EarlyGameBasics_HuntersHall,
        EarlyGameBasics_Tent,
        EarlyGameBasics_StonePit,
        EarlyGameBasics_Tinkery,
        EarlyGameBasics_Outro
    }
    
    public interface ITutorialStep
    {
        IDisposable Initialize(ITutorialContext context);
        int Index { get; }
        TutorialStepId Id { get; }
        IList<ITutorialStepCondition> Conditions { get; }
        /// <summary>
        /// One combined check over the Conditions list, so callers need not test each IsFulfilled
        /// themselves.
        /// </summary>
        bool AllConditionsFulfilled { get; }
    }
}
