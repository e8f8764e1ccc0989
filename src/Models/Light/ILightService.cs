/*
 * Tickable light lookup: the light at a position as an int, plus the buildings, agents and
 * caravans that emit light onto a position, each paired with an int.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Light
{
    public interface ILightService : ITickable
    {
        int GetLightAt(Position position);
        IEnumerable<KeyValuePair<IBuilding, int>> FindBuildingsLightEmittingOn(Position position);
        IEnumerable<KeyValuePair<Agent, int>> FindAgentsLightEmittingOn(Position position);
        IEnumerable<KeyValuePair<ICaravan, int>> FindCaravansLightEmittingOn(Position position);

    }
}
