/*
 * One tutorial step, described by its id and the list of conditions attached to it.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Tutorials.Conditions;

namespace RALVALOR.Core.Models.Tutorials.Definitions
{
    public interface ITutorialStepDefinition
    {
        TutorialStepId StepId { get; }
        IList<ITutorialStepCondition> Conditions { get; }
    }
}
