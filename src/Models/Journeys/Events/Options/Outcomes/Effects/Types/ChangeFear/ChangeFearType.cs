/*
 * Increase or Decrease; a separate type from the same-named enum in ChangeDiscontent.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeFear
{
    public enum ChangeFearType
    {
        Increase,
        Decrease
    }
}
