/*
 * The common base of every modification set. It offers lookups that return Modification records
 * (all of them, unrestricted ones, by id, or matching a context), removal by id or of everything,
 * and a change event with a manual NotifyChange trigger.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Modifications
{
    public interface IModifications
    {
        event ModificationChangedHandler OnChanged;
        IEnumerable<Modification> FindAll(bool mustHaveEffect = true);
        IEnumerable<Modification> FindAllWithoutRestrictions();
        IEnumerable<Modification> FindAllById(object id, bool mustHaveEffect = true);
        IEnumerable<Modification> FindAllMatching(ModificationsContext context);
        void Remove(object id);
        void Clear();
        void NotifyChange();
    }
}
