/*
 * Maps an ox animation to the string value of the caravan moving or stopped audio switch.
 */
using System;
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Models.Animals
{
    public static class OxAnimationExtensions
    {
        public static string GetFabricSwitchValue(this OxAnimation animation, FabricSwitchName switchName) 
        {
            // The two switches are complements: Walk gives Caravans_Moving true and
            // Caravans_Stopped false, Stand the reverse. Any other switch name or animation throws
            // ArgumentOutOfRangeException, so a new enum member needs a case here.
            var value = switchName switch
            {
                FabricSwitchName.Caravans_Moving => animation switch
                {
                    OxAnimation.Walk => "true",
                    OxAnimation.Stand => "false",
                    _ => throw new ArgumentOutOfRangeException(nameof(animation), animation, null)
                },
                FabricSwitchName.Caravans_Stopped => animation switch
                {
                    OxAnimation.Walk => "false",
                    OxAnimation.Stand => "true",
                    _ => throw new ArgumentOutOfRangeException(nameof(animation), animation, null)
                },
                _ => throw new ArgumentOutOfRangeException(nameof(switchName), switchName, null)
            };
        
            return value;
        }
    }
}
