using System;

namespace RALVALOR.Core.Util.Zenject
{
    /// <summary>
    ///     A lazy inject delegate that is disposed together with the container (see <see cref="LazyInjectDelegateDisposer" />).
    /// </summary>
    public interface ILazyInjectDelegate : IDisposable
    {
    }
}
