/*
 * Groups event-related modifier sets; it holds only the group-joining modifiers, which the field
 * initializer creates so that the property starts out non-null.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Messages.Events
{
    [Serializable]
    public class EventModifiers
    {
        [SerializeField]
        private GroupJoiningEventModifiers groupJoiningEvents = new GroupJoiningEventModifiers();
        
        public GroupJoiningEventModifiers GroupJoiningEvents => groupJoiningEvents;
    }
}
