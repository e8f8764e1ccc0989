/*
 * Whether a save game exists, does not exist, or is not yet known.
 */
namespace RALVALOR.Core.Persistence
{
    public enum SaveGameStatus
    {
        NotReady,
        Exists,
        DoesNotExist
    }
}
