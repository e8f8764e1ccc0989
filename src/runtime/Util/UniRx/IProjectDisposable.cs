/*
 * Collects disposables at project scope.
 */
using System;

namespace RALVALOR.Core.Util.UniRx
{
    public interface IProjectDisposable
    {
        void Add(IDisposable disposable);
    }
}
