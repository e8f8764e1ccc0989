/*
 * Chooses between a short and a long localized time span.
 */
namespace RALVALOR.Core.Localization
{
    public enum TimespanLocalizationMode
    {
        Short,
        Long,
    }
}
