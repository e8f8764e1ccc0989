/*
 * Serialized settings that add nothing beyond the inherited active flag.
 */
using System;

namespace RALVALOR.Core.Models.Graphics.Profiles.FX
{
    [Serializable]
    public class ShadowFogGraphicsData : GraphicsProfileDataEntry
    {
    }
}
