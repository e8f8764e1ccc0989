/*
 * Localization service that forwards every call to the matching LocaKey method and does no lookup
 * of its own.
 */
namespace RALVALOR.Core.Localization
{
    public class Localizer : ILocalizer
    {
        public string Localize(LocaKey locaKey) => locaKey.Localize();

        public string Format(LocaKey locaKey, object smartArg) => locaKey.Format(smartArg);

        public string Format(LocaKey locaKey, params object[] smartArgs) => locaKey.Format(smartArgs);

        public bool Exists(LocaKey locaKey) => locaKey.Exists();
    }
}
