/*
 * A node takes an abort callback, runs aborts on a Context, and carries a settable abortable flag.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface IOnAbortNode<T> where T : class, ISubject
    {
        void OnAbort(Action<Context<T>> abortAction);
        void Abort(Context<T> context);

        bool IsAbortable { get; set; }
    }
}
