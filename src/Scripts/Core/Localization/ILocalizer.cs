/*
 * Turns LocaKey values into localized text, optionally formatted with arguments, and checks key
 * existence.
 */
namespace RALVALOR.Core.Localization
{
    public interface ILocalizer
    {
        string Localize(LocaKey locaKey);
        string Format(LocaKey locaKey, object smartArg);
        string Format(LocaKey locaKey, params object[] smartArgs);

        bool Exists(LocaKey locaKey);
    }
}
