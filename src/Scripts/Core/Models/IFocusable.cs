/*
 * Takes focus through Focus and exposes a parameterless focus event.
 */
namespace RALVALOR.Core.Models
{
    public interface IFocusable
    {
        event FocusedHandler OnFocused;
        void Focus();
    }
}
