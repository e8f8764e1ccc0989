/*
 * Tickable service that kills agents by DeathType and reports each death with its type, the agent
 * and the tentacle spawn position. It also exposes the water death probability per WaterLevel and
 * the interval between water checks in ticks.
 */
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Death
{
    public delegate void DeathAppearedHandler(DeathType type, Agent agent, Position tentacleSpawnPosition);

    public interface IDeathService : ITickable
    {
        event DeathAppearedHandler OnDeathAppeared;
        void Kill(Agent agent, DeathType deathType);
        float GetWaterProbability(WaterLevel waterLevel);
        int WaterDeathCheckIntervalInTicks { get; }
    }
}
