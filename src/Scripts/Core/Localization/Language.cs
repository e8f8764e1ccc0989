/*
 * The six supported languages; English comes first, so it is the default value zero.
 */
namespace RALVALOR.Core.Localization
{
    public enum Language
    {
        English,
        German,
        Spanish,
        French,
        SimplifiedChinese,
        Japanese,
    }
}
