/*
 * Why a subject disappears: Default is zero, and the other members name deaths, departures and
 * sacrifice.
 */
namespace RALVALOR.Core.Models
{
    public enum DisappearingReason
    {
        Default,
        Discontent,
        ShadowDeath,
        LostOnJourney,
        WaterDeath,
        ShepherdsGateway,
        Starvation,
        KilledByAnimal,
        SacrificedInMonument,
        DiedOfSickness
    }
}
