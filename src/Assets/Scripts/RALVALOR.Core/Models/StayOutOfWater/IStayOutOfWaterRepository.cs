/*
 * Single-record repository of StayOutOfWaterDto that declares nothing beyond ISingleRepository.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.StayOutOfWater;

public interface IStayOutOfWaterRepository : ISingleRepository<StayOutOfWaterDto>
{
}
