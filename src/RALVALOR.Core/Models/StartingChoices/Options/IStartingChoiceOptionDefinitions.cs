/*
 * Exposes all starting option definitions and a hook to validate them.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.StartingChoices.Options;

public interface IStartingChoiceOptionDefinitions
{
    IEnumerable<IStartingChoiceOptionDefinition> Definitions { get; }
    
    void ValidateDefinitions();
}
