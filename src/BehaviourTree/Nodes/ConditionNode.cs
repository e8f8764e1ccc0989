/*
 * Gates a single child behind predicates joined by AND. The child is evaluated only when every
 * predicate returns true; otherwise the node fails without touching the child.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree.Nodes {
    public class ConditionNode<T> : ParentNode<T> where T : class, ISubject {
        private readonly IList<Func<Context<T>, bool>> _fns = new List<Func<Context<T>, bool>>();

        public ConditionNode(string name, Func<Context<T>, bool> fn) {
            _fns.Add(fn);
            Name = name;
        }

        /// <summary>
        /// Each added predicate is checked after those already present.
        /// </summary>
        public void And(Func<Context<T>, bool> fn) {
            _fns.Add(fn);
        }

        public override string Name { get; }

        public override Result<T> Evaluate(Context<T> context) {
            bool check = true;
            // Predicates run in insertion order and stop at the first false, so later ones are not
            // called and their side effects do not happen.
            for (int i = 0; i < _fns.Count; i++) {
                check = _fns[i](context);
                if (!check)
                    break;
            }
            if (!check) {
                return new Result<T>(this, Status.Failure);
            }
            // Children[0] is the only child; AddChild refuses a second one.
            return Children[0].Evaluate(context);
        }

        public override void AddChild(INode<T> child) {
            if (Children.Count != 0) {
                throw new InvalidOperationException($"Node '{Name}' can only have one child");
            }
            base.AddChild(child);
        }
    }
}
