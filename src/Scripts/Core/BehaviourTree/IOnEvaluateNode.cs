/*
 * A node accepts an action on the subject's Context through OnEvaluate.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface IOnEvaluateNode<T> where T : class, ISubject
    {
        void OnEvaluate(Action<Context<T>> action);
    }
}
