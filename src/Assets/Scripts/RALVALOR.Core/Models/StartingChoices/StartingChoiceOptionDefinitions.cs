/*
 * Holds the serialized list of option assets and validates them when StartingChoiceService
 * initializes. Validation throws on the first duplicate OptionId and, only after all ids pass, on
 * the first definition without an icon.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RALVALOR.Core.Models.StartingChoices.Options;

[Serializable]
public class StartingChoiceOptionDefinitions : IStartingChoiceOptionDefinitions
{
    [SerializeField] private List<StartingChoiceOptionDefinition> definitions;

    public IEnumerable<IStartingChoiceOptionDefinition> Definitions => definitions;

    public void ValidateDefinitions()
    {
        DetectDuplicates();
        FindNullIcons();
    }

    private void DetectDuplicates()
    {
        var allIds = new HashSet<string>();

        foreach (var definition in definitions)
        {
            // With ids a, b, a, this throws on the third entry; the first occurrence is kept.
            if (allIds.Contains(definition.OptionId))
            {
                throw new Exception("Duplicate id(" + definition.OptionId +
                                    ") found in starting choice option definitions");
            }

            allIds.Add(definition.OptionId);
        }
    }

    private void FindNullIcons()
    {
        foreach (var definition in definitions)
        {
            // This uses Unity's overloaded equality, so an unassigned sprite reference counts as
            // null here.
            if (definition.Icon == null)
            {
                throw new Exception("No icon set for starting choice option: " + definition.OptionId);
            }
        }
    }
}
