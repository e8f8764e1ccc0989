/*
 * Builds the localization key for a conflict type's display name in the Tribe table, for example
 * "innerConflictType.YgReligiousSchism.name".
 */
using RALVALOR.Core.Localization;

namespace RALVALOR.Core.Models.InnerConflict
{
    public static class InnerConflictTypeExtensions
    {
        public static LocaKey ToNameLocaKey(this InnerConflictType innerConflictType) =>
            new LocaKey(TableReferenceId.Tribe, $"innerConflictType.{innerConflictType}.name");
    }
}
