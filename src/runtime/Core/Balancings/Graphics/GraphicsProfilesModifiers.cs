/*
 * Four graphics-profile switches: eclipse, flood, locust and cataclysm. Each is a serialized bool,
 * false by default, passed through its own BoolModifications when read. Each modification object
 * is keyed by a plain string rather than a category or attribute type. The objects are created by
 * property initializers, so they exist before any getter runs.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Graphics
{
    [Serializable]
    public class GraphicsProfilesModifiers
    {
        [SerializeField]
        private bool eclipse;

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool Eclipse => EclipseModifications.Calculate(eclipse);
        
        [SerializeField]
        private bool flood;

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool Flood => FloodModifications.Calculate(flood);

        [SerializeField]
        private bool locust;

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool Locust => LocustModifications.Calculate(locust);

        [SerializeField]
        private bool cataclysm;

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool Cataclysm => CataclysmModifications.Calculate(cataclysm);

        /// <summary>
        /// The string is the only identifier this object receives. The lambda names the getter it
        /// adjusts, and the other three below follow the same pattern.
        /// </summary>
        public IBoolModifications EclipseModifications { get; } =
            new BoolModifications<GraphicsProfilesModifiers>("Eclipse", m => m.Eclipse);

        public IBoolModifications FloodModifications { get; } =
            new BoolModifications<GraphicsProfilesModifiers>("Flood", m => m.Flood);

        public IBoolModifications LocustModifications { get; } =
            new BoolModifications<GraphicsProfilesModifiers>("Locust", m => m.Locust);

        public IBoolModifications CataclysmModifications { get; } =
            new BoolModifications<GraphicsProfilesModifiers>("Cataclysm", m => m.Cataclysm);
    }
}
