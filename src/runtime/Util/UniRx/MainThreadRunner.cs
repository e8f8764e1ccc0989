using System;
using System.Collections.Concurrent;
using System.Threading;
using UniRx;

namespace RALVALOR.Core.Util.UniRx
{
    // Runs work on Unity's main thread: right away when called there (or before the main thread is known),
    // otherwise with the next frame, in the order it was handed in.
    public static class MainThreadRunner
    {
        private static readonly ConcurrentQueue<Action> Pending = new ConcurrentQueue<Action>();

        static MainThreadRunner()
        {
            Observable.EveryUpdate().Subscribe(_ => RunPending());
        }

        public static void Run(Action action)
        {
            if (UnityMainThreadHolder.Instance == null || Thread.CurrentThread.IsUnityMainThread())
            {
                RunPending();
                action();
                return;
            }

            Pending.Enqueue(action);
        }

        private static void RunPending()
        {
            while (Pending.TryDequeue(out var action))
            {
                action();
            }
        }
    }
}
