/*
 * Maps the game's Gender to the audio switch value of the same name. Any other value throws
 * ArgumentOutOfRangeException, which carries the offending value.
 */
using System;
using RALVALOR.Core.Audio.Fabric;

namespace RALVALOR.Core.Util
{
    public static class GenderExtensions
    {
        public static FabricAgentGenderSwitchValue ToSwitchValue(this Gender gender)
        {
            switch (gender)
            {
                case Gender.Male: return FabricAgentGenderSwitchValue.Male;
                case Gender.Female: return FabricAgentGenderSwitchValue.Female;
                default: throw new ArgumentOutOfRangeException(nameof(gender), gender, null);
            }
        }
    }
}
