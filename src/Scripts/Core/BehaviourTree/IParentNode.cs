/*
 * A node that holds children, which are added one by one through AddChild and read back as a list.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models;

namespace RALVALOR.Core.BehaviourTree
{
    public interface IParentNode<T> :
        INode<T> where T : class, ISubject
    {
        void AddChild(INode<T> child);
        IList<INode<T>> Children { get; }
    }
}
