/*
 * A tutorial, described by its id and an enumeration of step definitions.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Tutorials.Definitions
{
    public interface ITutorialDefinition
    {
        IEnumerable<ITutorialStepDefinition> Steps { get; }
        TutorialId Id { get; }
    }
}
