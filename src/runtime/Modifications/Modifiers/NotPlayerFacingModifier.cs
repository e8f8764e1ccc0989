/*
 * Shared marker id whose Localize always throws InvalidOperationException, so no text may be built
 * for modifications carrying it; the private constructor leaves Instance as the only object.
 */
using System;

namespace RALVALOR.Core.Modifications.Modifiers
{
    public class NotPlayerFacingModifier : IModifierId
    {
        public static readonly NotPlayerFacingModifier Instance = new();
        
        private NotPlayerFacingModifier()
        {
            
        }
        
        public string Localize()
        {
            throw new InvalidOperationException("must not be called on NotPlayerFacingModifier");
        }
    }
}
