/*
 * Wraps an injected dependency reached through Value; the type parameter is covariant.
 */
namespace RALVALOR.Core.Util.Zenject
{
    public interface ILazyInject<out T>
    {
        T Value { get; }
    }
}
