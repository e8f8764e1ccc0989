/*
 * Converts audio enum values to Fabric name strings. The lookup tables are built once, when the
 * class is first used, from every value of each enum. Event and global switch names turn each
 * underscore into a slash, and switch names also get a "Switches/" prefix; global parameter names
 * are used as is. For example, a value A_B becomes "A/B", or "Switches/A/B" for a switch.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Audio.Fabric
{
    public static class FabricEnumExtensions
    {
        private static readonly IDictionary<FabricEventName, string> FabricEventNamesMapping = Enums
            .GetValues<FabricEventName>().ToDictionary(value => value, value => value.ToString().Replace('_', '/'));
        
        private static readonly IDictionary<FabricGlobalParameterName, string> FabricGlobalParameterNamesMapping = Enums
            .GetValues<FabricGlobalParameterName>().ToDictionary(value => value, value => value.ToString());
        
        private static readonly IDictionary<FabricGlobalSwitchName, string> FabricGlobalSwitchNamesMapping = Enums
            .GetValues<FabricGlobalSwitchName>().ToDictionary(value => value, value => value.ToString().Replace('_', '/'));
        
        private static readonly IDictionary<FabricSwitchName, string> FabricSwitchNamesMapping = Enums
            .GetValues<FabricSwitchName>().ToDictionary(value => value, value => $"Switches/{value.ToString().Replace('_', '/')}");

        /// <summary>
        /// A value outside the enum's declared members, such as a cast integer, has no entry and
        /// throws KeyNotFoundException.
        /// </summary>
        public static string ToFabricName(this FabricEventName eventName)
        {
            return FabricEventNamesMapping[eventName];
        }
        
        public static string ToFabricName(this FabricGlobalParameterName globalParameterName)
        {
            return FabricGlobalParameterNamesMapping[globalParameterName];
        }
        
        public static string ToFabricName(this FabricGlobalSwitchName globalSwitchName)
        {
            return FabricGlobalSwitchNamesMapping[globalSwitchName];
        }

        public static string ToFabricName(this FabricSwitchName switchName)
        {
            return FabricSwitchNamesMapping[switchName];
        }
    }
}
