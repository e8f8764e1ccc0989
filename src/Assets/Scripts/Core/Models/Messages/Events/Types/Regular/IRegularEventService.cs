/*
 * Uses the game's ITickable, not Zenject's, alongside IInitializable and IPersistenceService, with
 * no members of its own.
 */
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular
{
    public interface IRegularEventService : IInitializable, RALVALOR.Core.Time.ITickable, IPersistenceService
    {
    }
}
