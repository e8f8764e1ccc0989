/*
 * Saves the world asynchronously; the overlay is hidden afterwards unless false is passed.
 */
using Cysharp.Threading.Tasks;

namespace RALVALOR.Core.Persistence
{
    public interface IWorldSaveGameService
    {
        UniTask Save(bool hideOverlayAfterSave = true);
    }
}
