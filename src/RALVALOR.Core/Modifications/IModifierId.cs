/*
 * An identifier that can render itself as a localized string.
 */
namespace RALVALOR.Core.Modifications
{
    public interface IModifierId
    {
        string Localize();
    }
}
