/*
 * Adds identifying context to Sentry events. At startup it sets the user to the current session id
 * and tags the commit hash, the version type and the distribution platform's own tags. It then
 * keeps a current_scene tag updated on every scene entry. Tags set on the scope apply to events
 * captured afterwards. The scene subscription is tied to the project's lifetime, not to one scene,
 * so it keeps updating across scene loads.
 */
using System;
using RALVALOR.Core.DistributionPlatform;
using RALVALOR.Core.Scenes;
using RALVALOR.Core.Users;
using RALVALOR.Core.Util.UniRx;
using Sentry;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Util.CrashReporting
{
    public class SentryInitializer : IInitializable
    {
        private readonly IUserService _userService;
        private readonly ISceneLoader _sceneLoader;
        private readonly IDistributionPlatformService _distributionPlatformService;

        [Inject]
        public SentryInitializer(
            IUserService userService, 
            ISceneLoader sceneLoader,
            IDistributionPlatformService distributionPlatformService)
        {
            _userService = userService;
            _sceneLoader = sceneLoader;
            _distributionPlatformService = distributionPlatformService;
        }

        public void Initialize()
        {
            SentrySdk.ConfigureScope(scope =>
            {
                // The session id is sent, not the persistent user id, so events from different
                // launches by the same player carry different ids.
                scope.User = new SentryUser { Id = _userService.SessionId };
                
                // An empty or null commit hash is tagged as "[empty]", so the tag is always
                // present.
                string commitHash = string.IsNullOrEmpty(GameSettings.BuildInfo.CommitHash)
                    ? "[empty]"
                    : GameSettings.BuildInfo.CommitHash;
                
                scope.SetTag("commit_hash", commitHash);

                scope.SetTag("version_type", GameSettings.Type.ToString());
                
                AddDistributionPlatformTags(scope);
            });
            
            _sceneLoader.OnSceneEnterAsObservable().Subscribe(sceneId =>
            {
                    SentrySdk.ConfigureScope(scope =>
                    {
                        scope.SetTag("current_scene", sceneId.ToString());
                    });
            }).AddToProject();
        }

        private void AddDistributionPlatformTags(IHasTags scope)
        {
            // In each tuple, the first item is the tag name and the second is its value.
            foreach (var platformTag in _distributionPlatformService.GetSentryTags())
            {
                scope.SetTag(platformTag.Item1, platformTag.Item2);
            }
        }
    }
}
