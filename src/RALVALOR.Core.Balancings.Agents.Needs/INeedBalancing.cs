/*
 * Tuning for one need: its start value and the tick interval between increases.
 */
namespace RALVALOR.Core.Balancings.Agents.Needs
{
    public interface INeedBalancing
    {
        int StartValue { get; }

        int IncreaseIntervalInTicks { get; }
    }
}
