/*
 * Moves timed-deduction DTOs and the id counter between the in-memory repository and the GameData
 * save object.
 */
using System.Linq;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    public class ResourceDeductionOverTimeRepository : IntKeyRepository<ResourceDeductionOverTimeDto>, IResourceDeductionOverTimeRepository
    {
        public override void Read(GameData data)
        {
            // NextId is restored along with the records, so new ids continue after the loaded ones
            // and do not clash with them.
            NextId = data.resourceDeductionOverTimeNextId;
            SaveAll(data.resourceDeductionsOverTime);
        }

        public override void Write(GameData data)
        {
            data.resourceDeductionOverTimeNextId = NextId;
            // The snapshot is copied into a new list, so later repository changes do not alter the
            // written data.
            data.resourceDeductionsOverTime = FindAll().ToList();
        }
    }
}
