/*
 * Declares access to history-backed resource storages: a center account, all accounts, and a
 * lookup by quadrant id.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public interface IResourceAccountService
    {
        IHistoryResourceStorage Center { get; }
        IEnumerable<IHistoryResourceStorage> Accounts { get; }

        IHistoryResourceStorage GetAccount(QuadrantId quadrantId);
    }
}
