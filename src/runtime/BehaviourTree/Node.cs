/*
 * Base for tree nodes: each node knows its parent, builds a readable path from the parent chain,
 * and on abort passes the abort up to its parent before running its own abort action. Wrap
 * decorates a function so failures carry the node path and subject type.
 */
using System;
using RALVALOR.Core.Models;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.BehaviourTree
{
    public abstract class Node<T> : INode<T>, IOnAbortNode<T> where T : class, ISubject
    {
        private Action<Context<T>> _abortAction;

        public virtual string Name => "";

        /// <summary>
        /// Recurses through the parents, so a leaf "Move" under "Seq" under "Root" yields "Root
        /// &gt; Seq &gt; Move"; a node without a parent returns just its Name.
        /// </summary>
        public string FullName
        {
            get
            {
                if (ParentNode != null)
                {
                    return ParentNode.FullName + " > " + Name;
                }

                return Name;
            }
        }

        /// <summary>
        /// By default a node succeeds at once; subclasses override to do real work.
        /// </summary>
        public virtual Result<T> Evaluate(Context<T> context) => new(this, Status.Success);

        /// <summary>
        /// Only one action is kept; a later call replaces the earlier one.
        /// </summary>
        public void OnAbort(Action<Context<T>> abortAction) => _abortAction = abortAction;

        public virtual void Abort(Context<T> context)
        {
            // The parent is aborted first, so an abort climbs the parent chain before this node's
            // own action runs.
            ParentNode?.Abort(context);
            _abortAction?.Invoke(context);
        }

        public IParentNode<T> ParentNode { get; set; }

        // Wraps the provided function and adds the node's full name and the subject's type name
        // to any exception thrown within it.
        protected Func<Context<T>, IRunning> Wrap(Func<Context<T>, IRunning> func) => context =>
        {
            try
            {
                return func(context);
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, so its stack trace is not
                // lost.
                throw new InvalidOperationException("Execution for subject=" + context.Subject.GetType().Name +
                                                    " and node='" + FullName + "' failed", e);
            }
        };

        public bool IsAbortable { get; set; } = true;
    }
}
