/*
 * Direction of a need change: Satisfy or Dissatisfy.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.Needs
{
    public enum ChangeNeedType
    {
        Satisfy,
        Dissatisfy
    }
}
