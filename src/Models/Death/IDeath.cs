/*
 * One kind of death, shadow or water, that decides per agent whether to kill, gives a tentacle
 * position, and checks a precondition per tick.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Death
{
    public enum DeathType
    {
        Shadow,
        Water
    }
    
    public interface IDeath
    {
        DeathType Type { get; }

        bool ShouldKill(Agent agent);

        Position GetTentaclePosition(Agent agent);
        
        bool PreconditionFulfilled(Tick tick);
    }
}
