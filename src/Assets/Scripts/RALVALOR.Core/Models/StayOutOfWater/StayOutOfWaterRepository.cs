/*
 * Moves the single stored DTO between the repository and GameData's stayOutOfWater field: Read
 * stores it, and Write copies the current one back.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.StayOutOfWater;

public class StayOutOfWaterRepository : SingleRepository<StayOutOfWaterDto>, IStayOutOfWaterRepository
{
    public override void Read(GameData data)
    {
        Save(data.stayOutOfWater);
    }

    public override void Write(GameData data)
    {
        data.stayOutOfWater = FindOne().Value;
    }
}
