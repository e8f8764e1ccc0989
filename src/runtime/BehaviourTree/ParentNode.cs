/*
 * Holds a node's children and links each added child back to this node, which is the chain that
 * FullName and Abort follow.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.BehaviourTree
{
    public abstract class ParentNode<T> : Node<T>, IParentNode<T> where T : class, ISubject
    {
        public IList<INode<T>> Children { get; } = new List<INode<T>>();

        public virtual void AddChild(INode<T> child)
        {
            // Adding the same child twice lists it twice; its parent stays this node.
            child.ParentNode = this;
            Children.Add(child);
        }
    }
}
