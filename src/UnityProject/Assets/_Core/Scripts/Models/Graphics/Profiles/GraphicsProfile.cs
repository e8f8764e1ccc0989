/*
 * Holds one mutable section object per graphics area. Each section is created once and exposed
 * through a getter only, so the service's accessors always reach the same instance and write
 * resolved preset values into it.
 */
using RALVALOR.Core.Models.Graphics.Profiles.Decorations;
using RALVALOR.Core.Models.Graphics.Profiles.FogOfWar;
using RALVALOR.Core.Models.Graphics.Profiles.FX;
using RALVALOR.Core.Models.Graphics.Profiles.Light;
using RALVALOR.Core.Models.Graphics.Profiles.Tiles;
using RALVALOR.Core.Models.Graphics.Profiles.Trees;
using RALVALOR.Core.Models.Graphics.Profiles.Volumes;

namespace RALVALOR.Core.Models.Graphics.Profiles
{
    public class GraphicsProfile
    {
        public SunlightGraphics Sunlight { get; } = new();
        public EnvironmentLightingGraphics EnvironmentLighting { get; } = new();
        public FogOfWarGraphics FogOfWar { get; } = new();
        public TreesGraphics Trees { get; } = new();
        public TilesGraphics Tiles { get; } = new();
        public DecorationGraphics Decorations { get; } = new();
        /// <summary>
        /// Holds one section per VolumeId, fetched with GetFor. The service resolves each volume id
        /// separately.
        /// </summary>
        public AllVolumesGraphics Volumes { get; } = new();
        
        /// <summary>
        /// Lightning, wind and the shadow effects are resolved per section, the same way as the
        /// sections above.
        /// </summary>
        public LightningGraphics Lightning { get; } = new();
        public WindGraphics Wind { get; } = new();
        public ShadowFogGraphics ShadowFog { get; } = new();
        public ShadowTentaclesGraphics ShadowTentacles { get; } = new();
    }
}
