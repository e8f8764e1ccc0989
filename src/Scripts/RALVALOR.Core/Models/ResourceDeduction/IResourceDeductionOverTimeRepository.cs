/*
 * Repository of records for resource deduction over time, under int keys.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.ResourceDeduction
{
    public interface IResourceDeductionOverTimeRepository : IIntKeyRepository<ResourceDeductionOverTimeDto>
    {
    }
}
