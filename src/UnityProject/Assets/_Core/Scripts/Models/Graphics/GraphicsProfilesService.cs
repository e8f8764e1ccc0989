/*
 * Merges several time-of-day and disaster graphics presets into one live GraphicsProfile. Each
 * preset is paired with a predicate that decides whether it applies right now. Each graphics
 * section (sunlight, fog of war, volumes, wind and so on) is resolved on its own, so a preset
 * overrides only the sections it marks Active and lower presets supply the rest.
 * InitializeEffectiveProfile seeds the result. Initialize then subscribes to time-of-day, modifier
 * and disaster changes and reruns UpdateEffectiveProfile on each one, and OnLoaded reseeds after a
 * persistence load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Graphics.Profiles;
using RALVALOR.Core.Models.Graphics.Profiles.Decorations;
using RALVALOR.Core.Models.Graphics.Profiles.FogOfWar;
using RALVALOR.Core.Models.Graphics.Profiles.FX;
using RALVALOR.Core.Models.Graphics.Profiles.Light;
using RALVALOR.Core.Models.Graphics.Profiles.Tiles;
using RALVALOR.Core.Models.Graphics.Profiles.Trees;
using RALVALOR.Core.Models.Graphics.Profiles.Volumes;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Graphics
{
    public class GraphicsProfilesService : IInitializable, IGraphicsProfilesService, IPersistenceObserver
    {
        private readonly Modifiers _modifiers;
        private readonly ISunlightService _sunlightService;
        private readonly IDisasterService _disasterService;

        /// <summary>
        /// Presets are listed in ascending priority. UpdateEffectiveProfile walks the list from the
        /// end so that later presets win, and InitializeEffectiveProfile walks it forward so that
        /// later presets overwrite earlier ones.
        /// </summary>
        private readonly IList<Tuple<GraphicsProfileData, Func<bool>>> _profiles;
        /// <summary>
        /// Holds one accessor pair per graphics section. Each section is resolved independently of
        /// the others.
        /// </summary>
        private readonly IList<IProfileEntry> _entries;

        /// <summary>
        /// This is the single output object. Its section instances are never replaced; the entries
        /// only write into them.
        /// </summary>
        public GraphicsProfile EffectiveProfile { get; } = new GraphicsProfile();

        /// <summary>
        /// Default-constructed fallback data that Reset uses when no enabled preset supplies a
        /// section.
        /// </summary>
        private readonly GraphicsProfileData _defaultGraphicsProfileData = new();
        
        [Inject]
        public GraphicsProfilesService(
            GraphicsProfilesData graphicsProfilesData,
            Modifiers modifiers,
            ISunlightService sunlightService,
            IDisasterService disasterService
        )
        {
            _modifiers = modifiers;
            _sunlightService = sunlightService;
            _disasterService = disasterService;

            // The predicates are evaluated on every pass, so they read the current service state
            // rather than the state at construction. Example: at night with the flood modifier on,
            // both Night (index 3) and FloodNight (index 6) apply, and FloodNight wins for every
            // section it marks Active.
            _profiles = new List<Tuple<GraphicsProfileData, Func<bool>>>
            {
                CreateProfile(
                    graphicsProfilesData.Dawn,
                    () => _sunlightService.TimeOfDay == TimeOfDay.Dawn
                ),
                CreateProfile(
                    graphicsProfilesData.Day,
                    () => _sunlightService.TimeOfDay == TimeOfDay.Day
                ),
                CreateProfile(
                    graphicsProfilesData.Sunset,
                    () => _sunlightService.TimeOfDay == TimeOfDay.Sunset
                ),
                CreateProfile(
                    graphicsProfilesData.Night,
                    () => _sunlightService.TimeOfDay == TimeOfDay.Night
                ),
                CreateProfile(
                    graphicsProfilesData.Eclipse,
                    () => modifiers.GraphicsProfiles.Eclipse
                ),
                CreateProfile(
                    graphicsProfilesData.FloodDay,
                    () => modifiers.GraphicsProfiles.Flood && _sunlightService.TimeOfDay != TimeOfDay.Night
                ),
                CreateProfile(
                    graphicsProfilesData.FloodNight,
                    () => modifiers.GraphicsProfiles.Flood && _sunlightService.TimeOfDay == TimeOfDay.Night
                ),
                CreateProfile(
                    graphicsProfilesData.PreFirstWaveLocust,
                    () => modifiers.GraphicsProfiles.Locust &&
                          disasterService.CurrentStage.Filter(stage => stage.Definition.Type == DisasterType.Locust && stage.Definition.Stage == 1).IsPresent
                ),
                CreateProfile(
                    graphicsProfilesData.PostFirstWaveLocust,
                    () => modifiers.GraphicsProfiles.Locust &&
                          disasterService.CurrentStage.Filter(stage => stage.Definition.Type == DisasterType.Locust && stage.Definition.Stage > 1).IsPresent
                ),
                CreateProfile(
                    graphicsProfilesData.Plague,
                    () => _disasterService.CurrentDisaster.IsPresent && _disasterService.CurrentDisaster.Value == DisasterType.Plague
                ),
                CreateProfile(
                    graphicsProfilesData.Cataclysm,
                    () => modifiers.GraphicsProfiles.Cataclysm
                )
            };

            // The Day, Night, Eclipse, Plague and Cataclysm volumes each get their own entry, so
            // different presets can drive different volume ids at the same time.
            _entries = new List<IProfileEntry>
            {
                CreateProfileEntry(
                    profile => profile.Sunlight,
                    data => data.Sunlight
                ),
                CreateProfileEntry(
                    profile => profile.EnvironmentLighting,
                    data => data.EnvironmentLighting
                ),
                CreateProfileEntry(
                    profile => profile.FogOfWar,
                    data => data.FogOfWar
                ),
                CreateProfileEntry(
                    profile => profile.Trees,
                    data => data.Trees
                ),
                CreateProfileEntry(
                    profile => profile.Tiles,
                    data => data.Tiles
                ),
                CreateProfileEntry(
                    profile => profile.Decorations,
                    data => data.Decorations
                ),
                CreateProfileEntry(
                    profile => profile.Volumes.GetFor(VolumeId.Day),
                    data => data.Volumes.GetFor(VolumeId.Day)
                ),
                CreateProfileEntry(
                    profile => profile.Volumes.GetFor(VolumeId.Night),
                    data => data.Volumes.GetFor(VolumeId.Night)
                ),
                CreateProfileEntry(
                    profile => profile.Volumes.GetFor(VolumeId.Eclipse),
                    data => data.Volumes.GetFor(VolumeId.Eclipse)
                ),
                CreateProfileEntry(
                    profile => profile.Volumes.GetFor(VolumeId.Plague),
                    data => data.Volumes.GetFor(VolumeId.Plague)
                ),
                CreateProfileEntry(
                    profile => profile.Volumes.GetFor(VolumeId.Cataclysm),
                    data => data.Volumes.GetFor(VolumeId.Cataclysm)
                ),
                CreateProfileEntry(
                    profile => profile.Lightning,
                    data => data.Lightning
                ),
                CreateProfileEntry(
                    profile => profile.Wind,
                    data => data.Wind
                ),
                CreateProfileEntry(
                    profile => profile.ShadowFog,
                    data => data.ShadowFog
                ),
                CreateProfileEntry(
                    profile => profile.ShadowTentacles,
                    data => data.ShadowTentacles
                ),
            };
        }

        /// <summary>
        /// The order matters: seed the sections first, then subscribe, then run one update so the
        /// profile matches the startup state even if no event ever fires.
        /// </summary>
        public void Initialize()
        {
            InitializeEffectiveProfile();

            // Every trigger reruns the full resolution, and the event payloads are ignored.
            _sunlightService.OnTimeOfDayChangedAsObservable().SmartObserveOnMainThread().Subscribe(_ => UpdateEffectiveProfile()).AddToScene();
            _modifiers.GraphicsProfiles.EclipseModifications.OnChangedAsObservable().SmartObserveOnMainThread().Subscribe(_ => UpdateEffectiveProfile()).AddToScene();
            _modifiers.GraphicsProfiles.FloodModifications.OnChangedAsObservable().SmartObserveOnMainThread().Subscribe(_ => UpdateEffectiveProfile()).AddToScene();
            _modifiers.GraphicsProfiles.LocustModifications.OnChangedAsObservable().SmartObserveOnMainThread().Subscribe(_ => UpdateEffectiveProfile()).AddToScene();
            _modifiers.GraphicsProfiles.CataclysmModifications.OnChangedAsObservable().SmartObserveOnMainThread().Subscribe(_ => UpdateEffectiveProfile()).AddToScene();
            
            _disasterService.OnDisasterStageChangedAsObservable(false).SmartObserveOnMainThread().Subscribe(_ => UpdateEffectiveProfile()).AddToScene();
            _disasterService.OnDisasterStateChangedAsObservable().SmartObserveOnMainThread().Subscribe(_ => UpdateEffectiveProfile()).AddToScene();
            
            UpdateEffectiveProfile();
        }

        public void OnLoaded()
        {
            InitializeEffectiveProfile();
        }

        /// <summary>
        /// Walks the presets forward and calls Initialize on each Active section of every enabled
        /// preset, so a later preset's section overwrites an earlier one's. Sections that no
        /// enabled preset marks Active keep whatever they held, and no Active flag is cleared here.
        /// </summary>
        public void InitializeEffectiveProfile()
        {
            foreach (var (data, selectorFunc) in _profiles)
            {
                // A preset is enabled when its data's active flag is set or its predicate holds.
                // When the flag is set, the predicate is not evaluated at all.
                if (!data.active && !selectorFunc())
                {
                    continue;
                }

                foreach (var entry in _entries)
                {
                    entry.Initialize(EffectiveProfile, data);
                }
            }
        }

        /// <summary>
        /// For each section, finds the highest-priority enabled preset whose section data is Active
        /// and applies it with Update. If no preset qualifies, the section falls back to the
        /// default data through Reset.
        /// </summary>
        public void UpdateEffectiveProfile()
        {
            foreach (var entry in _entries)
            {
                var updated = false;
                // Read before the search so that Reset knows whether a preset drove this section
                // on the previous pass.
                var isActive = entry.IsActive(EffectiveProfile);

                // _profiles is typed as IList, so this binds to LINQ's Enumerable.Reverse. That
                // yields a reversed sequence and leaves the stored order unchanged.
                foreach (var (data, selectorFunc) in _profiles.Reverse())
                {
                    if (!data.active && !selectorFunc())
                    {
                        continue;
                    }

                    // A preset that is enabled but does not mark this section Active is passed
                    // over, which lets a lower preset supply the section.
                    if (!entry.Update(EffectiveProfile, data)) continue;
                    updated = true;
                    break;
                }

                if (!updated)
                {
                    // Reached when every enabled preset leaves this section inactive, or when no
                    // preset is enabled at all.
                    entry.Reset(EffectiveProfile, _defaultGraphicsProfileData, isActive);
                }
            }
        }

        /// <summary>
        /// Wraps the two typed accessors in a ProfileEntry so that _entries can hold sections of
        /// different types behind the non-generic IProfileEntry.
        /// </summary>
        private static IProfileEntry CreateProfileEntry<T, TData>(
            Func<GraphicsProfile, T> entryFunc,
            Func<GraphicsProfileData, TData> entryDataFunc
        ) where T : IGraphicsProfileEntry<TData> where TData : IGraphicsProfileDataEntry
        {
            return new ProfileEntry<T, TData>(entryFunc, entryDataFunc);
        }

        private static Tuple<GraphicsProfileData, Func<bool>> CreateProfile(GraphicsProfileData data, Func<bool> profileActiveFunc)
        {
            return new Tuple<GraphicsProfileData, Func<bool>>(data, profileActiveFunc);
        }

        /// <summary>
        /// A type-erased view of one section, letting the service loop over every section the same
        /// way.
        /// </summary>
        private interface IProfileEntry
        {
            void Initialize(GraphicsProfile graphicsProfile, GraphicsProfileData graphicsProfileData);
            bool Update(GraphicsProfile graphicsProfile, GraphicsProfileData graphicsProfileData);
            void Reset(GraphicsProfile graphicsProfile, GraphicsProfileData graphicsProfileData, bool activeBefore);
            bool IsActive(GraphicsProfile graphicsProfile);
        }

        /// <summary>
        /// Pairs an accessor for a section of the output profile with an accessor for the matching
        /// section of preset data. The section's Active flag records whether a preset currently
        /// drives it.
        /// </summary>
        private class ProfileEntry<T, TData> : IProfileEntry where T : IGraphicsProfileEntry<TData> where TData : IGraphicsProfileDataEntry
        {
            private readonly Func<GraphicsProfile, T> _entryFunc;
            private readonly Func<GraphicsProfileData, TData> _dataEntryFunc;

            public ProfileEntry(Func<GraphicsProfile, T> entryFunc, Func<GraphicsProfileData, TData> dataEntryFunc)
            {
                _entryFunc = entryFunc;
                _dataEntryFunc = dataEntryFunc;
            }

            public void Initialize(GraphicsProfile graphicsProfile, GraphicsProfileData graphicsProfileData)
            {
                var data = _dataEntryFunc(graphicsProfileData);

                // An inactive data section leaves the output section and its flag untouched.
                if (!data.Active) return;

                _entryFunc(graphicsProfile).Initialize(data);
                SetActive(graphicsProfile, true);
            }

            public bool Update(GraphicsProfile graphicsProfile, GraphicsProfileData graphicsProfileData)
            {
                var data = _dataEntryFunc(graphicsProfileData);
                
                // Returning false tells UpdateEffectiveProfile to keep searching the lower
                // presets.
                if (!data.Active) return false;
                
                _entryFunc(graphicsProfile).Update(data);
                SetActive(graphicsProfile, true);

                return true;
            }
            
            /// <summary>
            /// Default data is applied only on the pass where a section goes from preset-driven to
            /// unclaimed. Later passes with no preset just clear the already-false flag again. The
            /// default section's own Active value is not checked.
            /// </summary>
            public void Reset(GraphicsProfile graphicsProfile, GraphicsProfileData graphicsProfileData, bool activeBefore)
            {
                if (activeBefore)
                {
                    _entryFunc(graphicsProfile).Update(_dataEntryFunc(graphicsProfileData));
                }
                
                SetActive(graphicsProfile, false);
            }
            
            public bool IsActive(GraphicsProfile graphicsProfile)
            {
                return _entryFunc(graphicsProfile).Active;
            }

            /// <summary>
            /// Re-fetches the section on each call, so it always targets the instance currently
            /// held by the passed profile.
            /// </summary>
            private void SetActive(GraphicsProfile graphicsProfile, bool value)
            {
                var entry = _entryFunc(graphicsProfile);
                entry.Active = value;
            }
        }
    }
}
