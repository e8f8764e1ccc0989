/*
 * A read-only value that is covariant in its type and has a parameterless change notification.
 */
namespace RALVALOR.Core.Attributes
{
    public delegate void ValueChangedHandler();

    public interface IValue<out T>
    {
        T Value { get; }

        event ValueChangedHandler OnValueChanged;
    }
}
