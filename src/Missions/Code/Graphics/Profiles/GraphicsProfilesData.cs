/*
 * Groups eleven per-profile data sets, each created eagerly so none starts out null; callers pick
 * one through its named property, because this class offers no lookup by key.
 */
using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Graphics.Profiles
{
    /// <summary>
    /// The 'root asset' defining a set of 'other' graphics-profile-data,
    /// one <see cref="GraphicsProfileData"/> per supported profile.
    /// </summary>
    [Serializable]
    public class GraphicsProfilesData
    {
        /// <summary>
        /// Unity matches these fields by name when it loads saved data, so renaming or removing one
        /// loses that profile's stored values.
        /// </summary>
        [SerializeField] private GraphicsProfileData dawn = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData day = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData sunset = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData night = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData eclipse = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData floodDay = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData floodNight = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData preFirstWaveLocust = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData postFirstWaveLocust = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData plague = new GraphicsProfileData();
        [SerializeField] private GraphicsProfileData cataclysm = new GraphicsProfileData();
        
        /// <summary>
        /// Each property hands back the stored instance, so changes made through it are changes to
        /// this object's data.
        /// </summary>
        public GraphicsProfileData Dawn => dawn;
        public GraphicsProfileData Day => day;
        public GraphicsProfileData Sunset => sunset;
        public GraphicsProfileData Night => night;
        public GraphicsProfileData Eclipse => eclipse;
        public GraphicsProfileData FloodDay => floodDay;
        public GraphicsProfileData FloodNight => floodNight;
        public GraphicsProfileData PreFirstWaveLocust => preFirstWaveLocust;
        public GraphicsProfileData PostFirstWaveLocust => postFirstWaveLocust;
        public GraphicsProfileData Plague => plague;
        public GraphicsProfileData Cataclysm => cataclysm;
    }
}
