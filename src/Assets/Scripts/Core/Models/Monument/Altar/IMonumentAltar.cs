/*
 * A tickable altar that reports through OnAltarBuilt when it is built. It exposes its center, hole
 * and bridge positions, and tracks constructer agents, who are registered by Agent but checked by
 * id. Each agent is assigned a position, and those assignments can be reshuffled at random.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Monument.Altar
{
    public delegate void AltarBuiltHandler();

    public interface IMonumentAltar : ITickable
    {
        event AltarBuiltHandler OnAltarBuilt;
        
        bool IsBuilt { get; }
        Position Center { get; }
        Position HoleCenter { get; }
        Position BridgePosition { get; }

        void RegisterConstructer(Agent agent);
        bool IsConstructer(int agentId);
        MonumentAltarDto ToDto();
        IEnumerable<Position> Positions { get; }
        Position GetPositionForAgent(int agentId);
        void RandomizeAgentPositions();
        void ForceBuild();
    }
}
