/*
 * Base for inner conflict event definitions, fixing the type to InnerConflict and offering hooks
 * for fight start and conflict end that do nothing unless overridden.
 */
using System;
using RALVALOR.Core.Models.InnerConflict;

namespace RALVALOR.Core.Models.Messages.Events.Definitions.InnerConflicts
{
    [Serializable]
    public abstract class InnerConflictEventDefinition : EventDefinition, IInnerConflictEventDefinition
    {
        public sealed override EventType Type => EventType.InnerConflict;
        
        public abstract InnerConflictType InnerConflictType { get; }
        
        public virtual void OnInnerConflictEnd(IEventEffects eventEffects){}

        public virtual void OnInnerConflictFightStart(IEventEffects eventEffects){}
    }
}
