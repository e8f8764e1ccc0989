/*
 * Holds one serialized definition per conflict type and exposes only the enabled ones, as
 * interface values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.InnerConflict.Definitions.Implementations;
using UnityEngine;

namespace RALVALOR.Core.Models.InnerConflict.Definitions
{
    [Serializable]
    public class ConflictDefinitions : IConflictDefinitions
    {
        /// <summary>
        /// A new filtered list is built on every read. Toggling a definition's enabled flag
        /// therefore shows up on the next access, and a new definition must be both a field and an
        /// entry here.
        /// </summary>
        public IList<IConflictDefinition> Definitions => new ConflictDefinition[]
        {
            ygReligiousSchism
        }
        .Where(d => d.IsEnabled)
        .Cast<IConflictDefinition>()
        .ToList();
        
        [SerializeField]
        private YgReligiousSchismDefinition ygReligiousSchism = new YgReligiousSchismDefinition();
    }
}
