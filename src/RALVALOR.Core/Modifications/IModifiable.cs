/*
 * Exposes an object's modification sets and a parameterless ApplyModification call.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Modifications
{
    public interface IModifiable
    {
        IEnumerable<IModifications> Modifications { get; }
        void ApplyModification();
    }
}
