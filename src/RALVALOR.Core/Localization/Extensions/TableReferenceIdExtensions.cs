/*
 * Marks which localization tables have their keys validated externally and supplies the key-prefix
 * check for each: Events and Journey keys must start with "events.", Tribe keys with
 * "startingChoice.".
 */
namespace RALVALOR.Core.Localization
{
    using System;

    public static class TableReferenceIdExtensions
    {
        public static bool HasExternalValidation(this TableReferenceId tableReferenceId)
        {
            return tableReferenceId switch
            {
                TableReferenceId.Events => true,
                TableReferenceId.Tribe => true,
                TableReferenceId.Journey => true,
                _ => false,
            };
        }

        /// <summary>
        /// Call only after HasExternalValidation returns true, because any other table throws
        /// ArgumentOutOfRangeException; StartsWith(string) compares culture-sensitively.
        /// </summary>
        public static Predicate<string> GetExternalValidationPredicate(this TableReferenceId tableReferenceId)
        {
            return tableReferenceId switch
            {
                TableReferenceId.Events => key => key.StartsWith( "events." ),
                TableReferenceId.Tribe => key => key.StartsWith( "startingChoice." ),
                TableReferenceId.Journey => key => key.StartsWith( "events." ),
                _ => throw new ArgumentOutOfRangeException( nameof(tableReferenceId), tableReferenceId, null ),
            };
        }
    }
}
