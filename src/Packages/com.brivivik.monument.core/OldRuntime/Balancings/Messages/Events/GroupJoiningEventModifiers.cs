/*
 * Keeps one serialized flag, false by default. Its effective value is computed on every read by
 * passing the flag to Calculate on a bool modifications object registered under
 * ModifierCategoryId.ShowAdditionalGroupJoiningEvents.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Messages.Events
{
    [Serializable]
    public class GroupJoiningEventModifiers
    {
        [SerializeField]
        private bool showAdditionalGroupJoiningEvents = false;

        [Enabling(ModificationEffectTrend.PositiveIsGood)]
        public bool ShowAdditionalGroupJoiningEvents => ShowAdditionalGroupJoiningEventsModifications.Calculate(showAdditionalGroupJoiningEvents);
        
        /// <summary>
        /// Declared as a public field, not a property, so other code can replace the modifications
        /// object itself; each instance builds its own with the property's name and a selector back
        /// to that property.
        /// </summary>
        public IBoolModifications ShowAdditionalGroupJoiningEventsModifications = new BoolModifications<GroupJoiningEventModifiers>(ModifierCategoryId.ShowAdditionalGroupJoiningEvents, nameof(ShowAdditionalGroupJoiningEvents), m => m.ShowAdditionalGroupJoiningEvents);
    }
}
