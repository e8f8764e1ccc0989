/*
 * Runs autosave logic for a given tick, asynchronously through UniTask.
 */
using Cysharp.Threading.Tasks;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Persistence.Autosave
{
    public interface IAutoSaveService
    {
        UniTask Tick(Tick tick);
    }
}
