using System;
using System.Linq;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using RALVALOR.Core;
using RALVALOR.Core.Installers;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.CutScenes.Intro;
using RALVALOR.Core.Models.Game;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.StartingChoices;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Scenes;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace RALVALOR.Player
{
    // Does the Unity player's part: the project context from the game's ProjectInstaller, the Main scene (its
    // SceneContext with the MainSceneInstaller, and the GameLoop) when the game enters it, and the frames. It does the
    // intro video view's part (ends the cut scene) and the starting choice window's (selects an option).
    public class GamePlayer : IDisposable
    {
        private GameObject _mainScene;
        private SceneContext _sceneContext;
        private string _startingChoice;

        public GamePlayer(float frameTime = Tick.StandardTickTime)
        {
            UnityEngine.Time.deltaTime = frameTime;
            var project = ProjectContext.Instance;
            project.Installers.Add(project.gameObject.AddComponent<ProjectInstaller>());
            project.Install();
            project.Resolve();
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        public DiContainer Project => ProjectContext.Instance.Container;

        public DiContainer Scene => _sceneContext.Container;

        public Tick Tick => Scene.Resolve<ITickService>().Tick;

        public T Resolve<T>() => _sceneContext != null ? Scene.Resolve<T>() : Project.Resolve<T>();

        // What the main menu's Continue does: the save game is loaded, and the Main scene restores it.
        public void Continue()
        {
            var saveGameService = Project.Resolve<ISaveGameService>();
            saveGameService.EnabledLoadFromSaveGame();
            Await(saveGameService.LoadAsync());
        }

        // Enters the Main scene and runs its first frame, in which the scene starts (no time has passed yet). A starting
        // choice, when shown, gets the option of the given id, else the first option.
        public void EnterMainScene(string startingChoice = null)
        {
            _startingChoice = startingChoice;
            Project.Resolve<ISceneLoader>().LoadMainScene();
            var frameTime = UnityEngine.Time.deltaTime;
            UnityEngine.Time.deltaTime = 0f;
            RunFrame();
            UnityEngine.Time.deltaTime = frameTime;
        }

        public void RunFrame() => GameObject.RunFrame();

        // Runs frames until the tick has advanced by the given number of ticks, or the game is over.
        public void RunTicks(int ticks)
        {
            var target = Tick.Round + ticks;
            var gameService = Scene.Resolve<IGameService>();
            while (Tick.Round < target && gameService.GameStatus == GameStatus.Ongoing)
            {
                RunFrame();
            }
        }

        public void Save()
        {
            Await(Scene.Resolve<IWorldSaveGameService>().Save());
        }

        // Runs frames until the task is done, as Unity's player loop would go on while it runs.
        public void Await(UniTask task) => Await(task.AsTask());

        private void Await(Task task)
        {
            while (!task.IsCompleted)
            {
                RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            task.GetAwaiter().GetResult();
        }

        public string Summary()
        {
            var agents = Scene.Resolve<IAgentService>();
            var buildings = Scene.Resolve<IBuildingService>().GetBuildingsOfType<IBuilding>()
                .GroupBy(building => building.Type)
                .OrderBy(group => group.Key.ToString())
                .Select(group => $"{group.Key} {group.Count()}");
            var account = Scene.Resolve<IResourceAccountService>().Center;
            var resources = Enums.GetValues<ResourceType>()
                .Where(type => account.Amount(type) != 0)
                .Select(type => $"{type} {account.Amount(type):0.#}");
            var game = Scene.Resolve<IGameService>();
            var status = game.GameStatus == GameStatus.Over ? $"{game.GameStatus} ({game.SuccessStatus})" : game.GameStatus.ToString();
            return $"tick {Tick.Round}, day {Tick.Days}, agents alive {agents.AliveAgents.Count}\n"
                   + $"buildings: {string.Join(", ", buildings)}\n"
                   + $"resources: {string.Join(", ", resources)}\n"
                   + $"game status: {status}";
        }

        private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
        {
            if (scene.name != SceneId.Main.ToString())
            {
                return;
            }

            _mainScene = new GameObject(scene.name);
            _sceneContext = _mainScene.AddComponent<SceneContext>();
            _sceneContext.Installers.Add(_mainScene.AddComponent<MainSceneInstaller>());
            _mainScene.AddComponent<GameLoop>();
            _sceneContext.Run();

            var intro = Scene.Resolve<IIntroCutSceneService>();
            intro.OnIntroCutScenePlayedAsObservable().ObserveOnMainThread().Subscribe(_ => intro.Skip());
            var startingChoice = Scene.Resolve<IStartingChoiceService>();
            startingChoice.OnStartingChoiceShown += () =>
            {
                var option = _startingChoice ?? startingChoice.Options.First().OptionId;
                Console.WriteLine($"starting choice: {option}");
                startingChoice.SelectOption(option);
            };
        }

        private void OnSceneUnloaded(UnityEngine.SceneManagement.Scene scene)
        {
            if (_mainScene == null)
            {
                return;
            }

            _sceneContext.Dispose();
            UnityEngine.Object.Destroy(_mainScene);
            _mainScene = null;
            _sceneContext = null;
        }

        public void Dispose()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneUnloaded -= OnSceneUnloaded;
            _sceneContext?.Dispose();
            ProjectContext.Reset();
            GameObject.DestroyAll();
        }
    }
}
