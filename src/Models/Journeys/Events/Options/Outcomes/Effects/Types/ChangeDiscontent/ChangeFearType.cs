/*
 * Increase or Decrease, declared in the ChangeDiscontent namespace.
 */
namespace RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects.Types.ChangeDiscontent
{
    public enum ChangeFearType
    {
        Increase,
        Decrease
    }
}
