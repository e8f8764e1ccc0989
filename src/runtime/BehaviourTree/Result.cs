/*
 * Pairs a node with the status it returned, rejecting Running from nodes that cannot be resumed.
 */
using System;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public readonly struct Result<T> where T : class, ISubject
    {
        public INode<T> Node { get; }

        public Status Status { get; }

        public Result(INode<T> node, Status status)
        {
            // A Running result from a node that is not an IRunningNode throws; Success or any
            // other status is accepted from any node.
            if (status == Status.Running && node is not IRunningNode<T>)
            {
                throw new ArgumentException($"node must implement {typeof(IRunningNode<T>)} when status is {Status.Running}",
                    nameof(status));
            }

            Node = node;
            Status = status;
        }
    }
}
