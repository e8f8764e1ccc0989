/*
 * Creates the monument at a given position, holds it as an Optional, and announces creation
 * through OnMonumentCreated.
 */
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Monument
{
    public delegate void MonumentCreatedHandler();

    public interface IMonumentService : ITickable
    {
        event MonumentCreatedHandler OnMonumentCreated;

        Optional<IMonument> Monument { get; }
        IMonument Create(Position position);
    }
}
