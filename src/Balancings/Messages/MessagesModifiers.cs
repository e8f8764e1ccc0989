/*
 * Holds a serialized set of event modifiers, created empty by default, and exposes it read-only.
 */
using System;
using RALVALOR.Core.Balancings.Messages.Events;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Messages
{
    [Serializable]
    public class MessagesModifiers
    {
        public EventModifiers Events => events;
        
        [SerializeField]
        private EventModifiers events = new();
    }
}
