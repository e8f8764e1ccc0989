/*
 * Binds the Main scene's data and model into the scene container. Each serialized field starts
 * with a default and is then overwritten from the "MainScene" text resource when that exists, so
 * the JSON keys must match these field names. Lists go through BindAll, which binds each entry
 * under one contract so consumers can inject the whole list. UtilInstaller and ModelInstaller add
 * their bindings last.
 */
using System.Collections.Generic;
using RALVALOR.Core.Achievements;
using RALVALOR.Core.Achievements.Unlocking.Definitions;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Messages.Events;
using RALVALOR.Core.Balancings.Tiers;
using RALVALOR.Core.Maps;
using RALVALOR.Core.Maps.Generators.Parameters;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.Disasters.Definitions;
using RALVALOR.Core.Models.Graphics.Profiles;
using RALVALOR.Core.Models.InnerConflict.Definitions;
using RALVALOR.Core.Models.Journeys.Events.Categories;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions;
using RALVALOR.Core.Models.Journeys.Perks;
using RALVALOR.Core.Models.MacroTiles;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Messages.Notifications.Definitions;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Philosophies.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Models.StartingChoices.Options;
using RALVALOR.Core.Models.TileDecorations;
using RALVALOR.Core.Models.Tutorials.Definitions;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Installers
{
    // The Main scene's installer: the data that the scene's assets hold (read from the "MainScene" asset), then the
    // game's model.
    public class MainSceneInstaller : MonoInstaller
    {
        /// <summary>
        /// Every field starts non-null, so the bindings below still have an object when the
        /// resource is missing or leaves a field out.
        /// </summary>
        [SerializeField] private Balancing balancing = new Balancing();
        [SerializeField] private Modifiers modifiers = new Modifiers();
        [SerializeField] private MapConfiguration mapConfiguration = new MapConfiguration();
        [SerializeField] private MapGeneratorParameter mapGeneratorParameter = new MapGeneratorParameter();
        [SerializeField] private GraphicsProfilesData graphicsProfilesData = new GraphicsProfilesData();
        [SerializeField] private Models.Messages.Events.Definitions.EventDefinitions eventDefinitions = new Models.Messages.Events.Definitions.EventDefinitions();
        [SerializeField] private NotificationDefinitions notificationDefinitions = new NotificationDefinitions();
        [SerializeField] private DisasterDefinitions disasterDefinitions = new DisasterDefinitions();
        [SerializeField] private PerkDefinitions perkDefinitions = new PerkDefinitions();
        [SerializeField] private Philosophies philosophies = new Philosophies();
        [SerializeField] private ConflictDefinitions conflictDefinitions = new ConflictDefinitions();
        [SerializeField] private MedicineEffectDefinitions medicineEffectDefinitions = new MedicineEffectDefinitions();
        [SerializeField] private SpiritualUpgrades spiritualUpgrades = new SpiritualUpgrades();
        [SerializeField] private BuildingUpgrades buildingUpgrades = new BuildingUpgrades();
        /// <summary>
        /// Each tier is bound as ITierDefinition below, so GameTierBalancing has to implement it.
        /// </summary>
        [SerializeField] private List<GameTierBalancing> tiers = new List<GameTierBalancing>();
        [SerializeField] private JourneyEventCategories journeyEventCategories = new JourneyEventCategories();
        [SerializeField] private JourneyItemDefinitions journeyItemDefinitions = new JourneyItemDefinitions();
        [SerializeField] private Tutorials tutorials = new Tutorials();
        [SerializeField] private StartingChoiceOptionDefinitions startingChoiceOptionDefinitions = new StartingChoiceOptionDefinitions();
        [SerializeField] private MacroTileGraphics macroTileGraphics = new MacroTileGraphics();
        [SerializeField] private TileDecorationGraphics tileDecorationGraphics = new TileDecorationGraphics();

        public override void InstallBindings()
        {
            // Resources.Load returns null when no text asset of that name is under a Resources
            // folder, and the field defaults are then kept.
            var scene = Resources.Load<TextAsset>("MainScene");
            if (scene != null)
            {
                // FromJsonOverwrite writes only the keys present in the JSON into this object's
                // serialized fields and leaves the others as they are, so it must run before
                // anything is bound.
                JsonUtility.FromJsonOverwrite(scene.text, this);
            }

            // The balancing and its BasicTraits and Events parts are bound as separate instances
            // so each can be injected alone; EventsBalancing is also bound under every interface
            // it implements.
            Container.BindInstance(balancing);
            Container.BindInstance(balancing.BasicTraits);
            Container.BindInterfacesAndSelfTo<EventsBalancing>().FromInstance(balancing.Events);
            Container.BindInstance(modifiers);

            Container.BindInstance(mapConfiguration);
            Container.BindInstance(mapGeneratorParameter);
            // Each concrete map is a single instance, and IMap comes from MapTypeFactory and is
            // cached as a single instance too.
            Container.Bind<PlaygroundMap>().AsSingle();
            Container.Bind<GameplayMap>().AsSingle();
            Container.Bind<LateGameMap>().AsSingle();
            Container.Bind<BalancingMap>().AsSingle();
            Container.Bind<GeneratedMap>().AsSingle();
            Container.Bind<IMap>().FromFactory<MapTypeFactory>().AsSingle();
            Container.Bind<RandomNameGenerator>().AsSingle();
            // BindInterfacesTo exposes these graphics objects only through their interfaces, not
            // by their own types.
            Container.BindInterfacesTo<MacroTileGraphics>().FromInstance(macroTileGraphics);
            Container.BindInterfacesTo<TileDecorationGraphics>().FromInstance(tileDecorationGraphics);
            Container.BindInstance(graphicsProfilesData);

            // Falls back to a newly created instance when no Achievements asset is in Resources,
            // so the bindings below do not depend on that asset.
            var achievements = Resources.Load<ScriptableAchievementDefinitions>("Achievements")
                               ?? ScriptableObject.CreateInstance<ScriptableAchievementDefinitions>();
            BindAll(achievements.Definitions);
            Container.BindInterfacesAndSelfTo<AchievementService>().AsSingle();

            // Only the enabled events are bound, so disabled event definitions never reach the
            // scene.
            BindAll(eventDefinitions.EnabledEvents);
            BindAll(notificationDefinitions.Instances);
            Container.BindInstance(disasterDefinitions);
            Container.BindInstance(perkDefinitions);
            BindAll(philosophies.Definitions);
            // ConflictDefinitions is reachable only through its interfaces, not by its class.
            Container.BindInterfacesTo<ConflictDefinitions>().FromInstance(conflictDefinitions);
            Container.BindInstance(medicineEffectDefinitions);
            Container.BindInstance(spiritualUpgrades);
            // The trees are bound apart from their parent so either can be injected on its own.
            Container.BindInstance(spiritualUpgrades.Trees);
            BindAll(buildingUpgrades.Nodes);
            // The explicit type argument binds each tier as ITierDefinition rather than as
            // GameTierBalancing.
            BindAll<Models.Tiers.ITierDefinition>(tiers);
            Container.BindInstance(journeyEventCategories);
            // Unlike the data above, the container creates these conditions itself.
            Container.BindInterfacesTo<JourneyEventOptionConditions>().AsSingle();
            BindAll(journeyItemDefinitions.Definitions);
            BindAll(tutorials.Instances);
            Container.BindInterfacesTo<StartingChoiceOptionDefinitions>().FromInstance(startingChoiceOptionDefinitions);

            // Utility and model bindings go into this scene container after all the data bindings
            // above.
            UtilInstaller.Install(Container);
            ModelInstaller.Install(Container);
        }

        /// <summary>
        /// Adds one binding per item under contract T, so List&lt;T&gt; injects them all; an empty
        /// sequence adds no binding, and a single T then resolves only when there is exactly one.
        /// </summary>
        private void BindAll<T>(IEnumerable<T> definitions)
        {
            foreach (var definition in definitions)
            {
                // FromInstance binds the data object itself, so every consumer gets that same
                // item.
                Container.Bind<T>().FromInstance(definition);
            }
        }
    }
}
