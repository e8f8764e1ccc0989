/*
 * Creates caravans either from explicit start data (type, start position, origin and target
 * quadrants, agents and resources) or from a CaravanDto.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Caravan
{
    public enum CaravanType
    {
        Outpost, Trade
    }
    
    public interface ICaravanFactory
    {
        ICaravan NewCaravan(CaravanType type, Position startPosition, QuadrantId from, QuadrantId to, IList<Agent> agents, IResources resources);
        ICaravan NewCaravan(CaravanDto dto);
    }
}
