/*
 * Collects disposables at scene scope.
 */
using System;

namespace RALVALOR.Core.Util.UniRx
{
    public interface ISceneDisposable
    {
        void Add(IDisposable disposable);
    }
}
