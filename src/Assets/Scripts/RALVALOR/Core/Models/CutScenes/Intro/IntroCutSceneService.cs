/*
 * Plays the intro cut scene by raising OnIntroCutScenePlayed and then polling a flag each frame
 * until Skip clears it. When the game setting disables the intro, Play completes at once. Skip
 * throws unless Play has already set the flag, and Play sets it only after the event handlers
 * return.
 */
using Cysharp.Threading.Tasks;
using JetBrains.Annotations;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.CutScenes.Intro
{
	public class IntroCutSceneService : IIntroCutSceneService
	{
		private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(IntroCutSceneService));

		private bool _isPlaying;

		public event IntroCutScenePlayedHandler OnIntroCutScenePlayed;

		public async UniTask Play()
		{
			if (!GameSettings.EnableIntroCutScene)
			{
				return;
			}
			
			Logger.LogDebug("Playing intro cut scene");

			OnIntroCutScenePlayed?.Invoke();

			_isPlaying = true;

			await UniTask.WaitUntil(() => !_isPlaying);

			Logger.LogDebug("Intro cut scene ended");
		}

		public void Skip()
		{
			if (!_isPlaying)
			{
				throw new System.InvalidOperationException("Cannot skip intro cut scene when not playing");
			}

			Logger.LogDebug("Skipping intro cut scene");

			_isPlaying = false;
		}
	}
}
