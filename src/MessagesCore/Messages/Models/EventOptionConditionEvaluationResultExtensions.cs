/*
 * Maps a condition evaluation result to a USS class name by kebab-casing it with
 * ToKebabCase(true).
 */
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Messages
{
    public static class EventOptionConditionEvaluationResultExtensions
    {
        public static string ToUssClassName(this EventOptionConditionEvaluationResult result)
        {
            return result.ToKebabCase(true);
        }
    }
}
