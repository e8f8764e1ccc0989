/*
 * Bundles the environment, subject, balancing and modifiers that a behaviour needs to evaluate
 * against one subject.
 */
using System;
using System.Runtime.CompilerServices;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    /// <summary>
    /// As a readonly struct it is passed by value and its four properties cannot change after
    /// construction, so one context stays fixed for every call.
    /// </summary>
    public readonly struct Context<T> where T : class, ISubject
    {
        public Context(IEnvironment<T> environment, T subject, Balancing balancing, Modifiers modifiers)
        {
            Environment = environment;
            Subject = subject;
            Balancing = balancing;
            Modifiers = modifiers;
        }

        public T Subject { get; }

        public IEnvironment<T> Environment { get; }

        public Balancing Balancing { get; }

        public Modifiers Modifiers { get; }
    }
}
