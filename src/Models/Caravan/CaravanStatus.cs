/*
 * Maps a caravan status to a sound event: only outpost caravans produce one, Moving gives the
 * start event, WaitingForFire the arrive event, and every other status or caravan type gives null.
 */
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Caravan
{
    public static class CaravanStatusExtensions
    {
        public static FabricEventName? ToFabricEventName(this CaravanStatus status, CaravanType type)
        {
            if (type != CaravanType.Outpost) return null;
            
            return status switch
            {
                CaravanStatus.Moving => FabricEventName.UI_Notifications_Caravans_Outpost_Start,
                CaravanStatus.WaitingForFire => FabricEventName.UI_Notifications_Caravans_Outpost_Arrive,
                _ => null
            };
        }
    }
}
