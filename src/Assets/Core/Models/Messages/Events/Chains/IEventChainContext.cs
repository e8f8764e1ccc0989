/*
 * Context shared by an event chain under one chain id. It carries a settable quadrant, a single
 * agent and an agent list that events of the chain can read and replace, plus DTO serialisation.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Messages.Events.Chains
{
    public interface IEventChainContext
    {
        EventChainId Id { get; }
        QuadrantId Quadrant { get; set; }
        Agent Agent { get; set; }
        System.Collections.Generic.IList<Agent> Agents { get; set; }

        EventChainContextDto ToDto();
    }
}
