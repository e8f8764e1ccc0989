/*
 * Answers whether two positions fall in the same fire-light cluster.
 */
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Models.Light
{
    public interface IFireLightClusterService
    {
        bool IsInSameCluster(Position position, Position otherPosition);
    }
}
