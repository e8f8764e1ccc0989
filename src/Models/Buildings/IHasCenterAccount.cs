/*
 * Exposes a settable history-keeping resource storage called the center account.
 */
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings
{
    public interface IHasCenterAccount
    {
        IHistoryResourceStorage CenterAccount { get; set; }
    }
}
