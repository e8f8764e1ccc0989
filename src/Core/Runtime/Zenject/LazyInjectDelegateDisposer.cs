using System;
using System.Collections.Generic;

namespace RALVALOR.Core.Util.Zenject
{
    /// <summary>
    ///     Disposes all created lazy inject delegates when the container is disposed, so they release what they resolved.
    /// </summary>
    public class LazyInjectDelegateDisposer : IDisposable
    {
        private static readonly List<ILazyInjectDelegate> Delegates = new();

        public static void Add(ILazyInjectDelegate lazyInjectDelegate)
        {
            lock (Delegates)
            {
                Delegates.Add(lazyInjectDelegate);
            }
        }

        public void Dispose()
        {
            lock (Delegates)
            {
                foreach (var lazyInjectDelegate in Delegates)
                {
                    lazyInjectDelegate.Dispose();
                }

                Delegates.Clear();
            }
        }
    }
}
