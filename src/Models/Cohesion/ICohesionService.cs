/*
 * Tickable source of a cohesion value and its threshold. The threshold is exposed alongside a base
 * value, an outpost component and a fear component, together with an agent count and the cohesion
 * modifiers.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Cohesion
{
    public delegate void CohesionChangedHandler(float cohesion);
    
    public interface ICohesionService : ITickable
    {
        event CohesionChangedHandler OnCohesionChanged;
        float Cohesion { get; }
        float Threshold { get; }
        float ThresholdBaseValue { get; }
        float ThresholdOutpostComponent { get; }
        float ThresholdFearComponent { get; }
        int AgentCount { get; }
        Balancings.Cohesion.CohesionModifiers Modifiers { get; }
    }
}
