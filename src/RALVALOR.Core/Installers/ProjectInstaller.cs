/*
 * Registers with Zenject's project context the services that live for the whole run:
 * PlayerPrefs-backed repositories, save game storage and autosave options, scene loading, the
 * distribution platform, localization, build info, crash reporting, telemetry and audio event
 * wrappers. Every binding except the file system uses BindInterfacesAndSelfTo with AsSingle. So
 * each of those types resolves to one shared instance, whether it is requested by its concrete
 * type or by any interface it implements.
 */
using RALVALOR.Core.Achievements;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.BuildInfo;
using RALVALOR.Core.DistributionPlatform;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Persistence.Autosave;
using RALVALOR.Core.Scenes;
using RALVALOR.Core.Telemetry;
using RALVALOR.Core.Users;
using RALVALOR.Core.Util.CrashReporting;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Installers
{
    // The project context's installer: what outlives a scene.
    public class ProjectInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<PlayerPrefsRepository>().AsSingle();
            Container.BindInterfacesAndSelfTo<UserService>().AsSingle();
            Container.BindInterfacesAndSelfTo<PlayerPrefsAchievementRepository>().AsSingle();

            // The file system is one instance created here, rooted at Unity's persistent data
            // path. It is bound only under IFileSystem, not under its concrete type.
            Container.Bind<IFileSystem>().FromInstance(new FileSystem(Application.persistentDataPath));
            // WithArguments supplies the pretty-format setting to the storage's constructor,
            // matched by parameter type. The container still injects the storage's other
            // dependencies.
            Container.BindInterfacesAndSelfTo<FileSystemSaveGameStorage>().AsSingle()
                .WithArguments(GameSettings.PrettySaveGameFormat);
            Container.BindInterfacesAndSelfTo<SaveGameService>().AsSingle();
            Container.BindInterfacesAndSelfTo<PlayerPrefsAutoSaveOptionRepository>().AsSingle();

            Container.BindInterfacesAndSelfTo<SceneLoader>().AsSingle();
            Container.BindInterfacesAndSelfTo<DistributionPlatformService>().AsSingle();
            Container.BindInterfacesAndSelfTo<Localizer>().AsSingle();

            Container.BindInterfacesAndSelfTo<BuildInfoLoader>().AsSingle();
            Container.BindInterfacesAndSelfTo<SentryCrashReporter>().AsSingle();
            Container.BindInterfacesAndSelfTo<CrashReporterInstanceHolder>().AsSingle();
            Container.BindInterfacesAndSelfTo<SentryInitializer>().AsSingle();

            Container.BindInterfacesAndSelfTo<AccelByteSdkWrapper>().AsSingle();
            Container.BindInterfacesAndSelfTo<AccelByteTelemetryService>().AsSingle();

            Container.BindInterfacesAndSelfTo<FabricEventManagerWrapper>().AsSingle();
            Container.BindInterfacesAndSelfTo<FabricEventManagerWrapperInstanceHolder>().AsSingle();
        }
    }
}
