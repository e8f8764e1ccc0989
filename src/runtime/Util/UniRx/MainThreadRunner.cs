using System;
using UniRx;

namespace RALVALOR.Core.Util.UniRx
{
    public static class MainThreadRunner
    {
        // Runs the action at once on Unity's main thread; called from another thread, it runs on the main thread's next frame.
        public static void Run(Action action)
        {
            MainThreadDispatcher.Send(_ => action(), null);
        }
    }
}
