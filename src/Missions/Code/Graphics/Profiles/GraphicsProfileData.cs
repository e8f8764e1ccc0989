/*
 * Holds the serialized settings for one graphics profile: a profile-wide active flag and one data
 * object per area (light, map, volumes, effects), grouped under Inspector headers. Field
 * initializers give every entry its own fresh instance. Each property returns that stored instance
 * itself rather than a copy, because every entry type is a class, so edits made through a property
 * change this profile's data.
 */
using System;
using RALVALOR.Core.Models.Graphics.Profiles.Decorations;
using RALVALOR.Core.Models.Graphics.Profiles.FogOfWar;
using RALVALOR.Core.Models.Graphics.Profiles.FX;
using RALVALOR.Core.Models.Graphics.Profiles.Light;
using RALVALOR.Core.Models.Graphics.Profiles.Tiles;
using RALVALOR.Core.Models.Graphics.Profiles.Trees;
using RALVALOR.Core.Models.Graphics.Profiles.Volumes;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles
{
    [Serializable]
    public class GraphicsProfileData
    {
        /// <summary>
        /// Profile-level switch, kept apart from the active flags on the individual entries that
        /// derive from GraphicsProfileDataEntry.
        /// </summary>
        [SerializeField]
        public bool active;

        /// <summary>
        /// Unity stores these fields by name, so renaming one drops the values already saved in
        /// existing assets; Header only groups fields in the Inspector and does not affect storage.
        /// </summary>
        [Header("Light")]
        [SerializeField]
        private EnvironmentLightingGraphicsData environmentLighting = new EnvironmentLightingGraphicsData();

        [SerializeField]
        private SunlightGraphicsData sunlight = new SunlightGraphicsData();

        [Header("Map")]
        [SerializeField]
        private FogOfWarGraphicsData fogOfWar = new FogOfWarGraphicsData();

        [SerializeField]
        private TreesGraphicsData trees = new TreesGraphicsData();

        [SerializeField]
        private TilesGraphicsData tiles = new TilesGraphicsData();

        [SerializeField]
        private DecorationGraphicsData decorations = new DecorationGraphicsData();


        /// <summary>
        /// Holds one nested weight set per VolumeId, reached through AllVolumesGraphicsData.GetFor
        /// rather than separate fields.
        /// </summary>
        [Header("Volumes")]
        [SerializeField]
        private AllVolumesGraphicsData volumes = new AllVolumesGraphicsData();

        [Header("FX")]
        [SerializeField]
        private ShadowTentaclesGraphicsData shadowTentacles = new ShadowTentaclesGraphicsData();

        [SerializeField]
        private ShadowFogGraphicsData shadowFog = new ShadowFogGraphicsData();

        [SerializeField]
        private LightningGraphicsData lightning = new LightningGraphicsData();

        [SerializeField]
        private WindGraphicsData wind = new WindGraphicsData();

        /// <summary>
        /// Callers cannot swap an entry, but entries with public fields, such as Sunlight's color
        /// and intensity, can still be edited through the returned reference.
        /// </summary>
        public SunlightGraphicsData Sunlight => sunlight;
        public EnvironmentLightingGraphicsData EnvironmentLighting => environmentLighting;
        public FogOfWarGraphicsData FogOfWar => fogOfWar;
        public TreesGraphicsData Trees => trees;
        public TilesGraphicsData Tiles => tiles;
        public DecorationGraphicsData Decorations => decorations;
        public AllVolumesGraphicsData Volumes => volumes;
        public ShadowTentaclesGraphicsData ShadowTentacles => shadowTentacles;
        public ShadowFogGraphicsData ShadowFog => shadowFog;
        public LightningGraphicsData Lightning => lightning;
        public WindGraphicsData Wind => wind;
    }
}
