/*
 * Global switch ids with explicit, unique values from 0 to 15. Five Disasters_ entries name
 * specific kinds, while Disaster at 11 is a separate general switch.
 */
namespace RALVALOR.Core.Audio.Fabric
{
    public enum FabricGlobalSwitchName
    {
        TimeOfDay = 0,
        AnyAgentInDanger = 1,
        SafeEnvironment = 2,
        CurrentScene = 3,
        Panic = 4,
        Riot = 5,
        Disasters_Eclipse = 6,
        Disasters_Flood = 7,
        Disasters_Locust = 8,
        Disasters_Cataclysm = 9,
        Disasters_Plague = 10,
        Disaster = 11,
        InnerConflict = 12,
        CurrentView = 13,
        Weather_Rain = 14,
        Weather_Locust = 15
    }
}
