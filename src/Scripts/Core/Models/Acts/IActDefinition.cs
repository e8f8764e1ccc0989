/*
 * An act's settings: its start tick, whether to show the current-act window, and its perks.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Perks.Definitions;

namespace RALVALOR.Core.Models.Acts
{
    public interface IActDefinition
    {
        int StartsAtTick { get; }
        bool ShowCurrentActWindow { get; }
        IList<PerkType> Perks { get; }
    }
}
