/*
 * Moves resource account snapshots between the save data and the repository: Read saves every
 * entry of data.resourceAccounts into the repository, and Write replaces that list with a new list
 * of everything the repository holds.
 */
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.ResourceStorages
{
    public class ResourceAccountRepository : Repository<QuadrantId, ResourceAccountDto>, IResourceAccountRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.resourceAccounts);
        }

        public override void Write(GameData data)
        {
            data.resourceAccounts = FindAll().ToList();
        }
    }
}
