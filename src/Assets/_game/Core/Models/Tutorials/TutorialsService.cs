/*
 * Owns one runtime tutorial for each injected definition, tracks which tutorial is active, and
 * saves and loads their progress. Initialize must run before Load, because Load matches stored
 * records only against tutorials built there. Start, Continue and Finish move the single active
 * tutorial along and raise the change and finish events. Save writes every tutorial; Load restores
 * state and then re-selects the active one.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using RALVALOR.Core.Models.Tutorials.Definitions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Tutorials {
	[PublicAPI]
	public class TutorialsService : ITutorialsService, IPersistenceService, IInitializable {

		private readonly ITutorialRepository _repository;
		private readonly IList<ITutorialDefinition> _definitions;
		private readonly IBuildingService _buildingService;
		
		private readonly IDictionary<TutorialId, ITutorial> _tutorialsById = new Dictionary<TutorialId, ITutorial>();
		private readonly IList<ITutorial> _tutorials = new List<ITutorial>();

		public event ActiveTutorialChangedHandler OnActiveTutorialChanged;
		public event ActiveTutorialFinishedHandler OnActiveTutorialFinished;
		public ITutorial ActiveTutorial { get; private set; }


		[Inject]
		public TutorialsService(ITutorialRepository repository, IList<ITutorialDefinition> definitions, IBuildingService buildingService) {
			_repository = repository;
			_definitions = definitions;
			_buildingService = buildingService;
		}
		
		
		
		public void Initialize() {
			// The shared context gets a function that forwards a building type to the building
			// service's count-changed source, so tutorial conditions can react to building counts.
			var context = new TutorialContext(type => _buildingService.OnBuildingCountChanged(type));
			foreach (var definition in _definitions) {
				var tutorial = new Tutorial(definition);
				tutorial.Initialize(context).AddToScene();
				_tutorials.Add(tutorial);
				_tutorialsById[tutorial.Id] = tutorial;
			}
		}

		/// <summary>
		/// An id that was never initialized throws KeyNotFoundException from the dictionary
		/// indexer. Any tutorial already running is aborted before the new one starts.
		/// </summary>
		public void Start(TutorialId id) {
			var tutorial = _tutorialsById[id];
			ActiveTutorial?.Abort();
			ActiveTutorial = tutorial;
			ActiveTutorial.Start();
			OnActiveTutorialChanged?.Invoke(ActiveTutorial);
		}

		/// <summary>
		/// Picks the first tutorial flagged active, in definition order. If none is active, the
		/// event is not raised.
		/// </summary>
		private void ResumeActiveTutorial() {
			foreach (var tutorial in _tutorials) {
				if (tutorial.Active) {
					ActiveTutorial = tutorial;
					OnActiveTutorialChanged?.Invoke(ActiveTutorial);
					return;
				}
			}
		}

		public void Continue() {
			// On the last step, continuing finishes the tutorial instead of advancing it.
			if (!ActiveTutorial.IsLastStep) {
				ActiveTutorial.Continue();
			} else {
				Finish();
			}
		}

		public void Finish() {
			// The reference is kept so the finish event can still report the tutorial after
			// ActiveTutorial has been cleared. Listeners to the change event receive null.
			var finishedTutorial = ActiveTutorial;
			ActiveTutorial.Abort();
			ActiveTutorial = null;
			OnActiveTutorialChanged?.Invoke(ActiveTutorial);
			OnActiveTutorialFinished?.Invoke(finishedTutorial);
		}

		

		public void Save() {
			// Clearing the repository first keeps records from earlier saves from outliving this
			// write.
			_repository.RemoveAll();
			_tutorials.ForEach(tutorial => _repository.Save(tutorial.ToDto()));
		}

		public void Load() {
			_repository.FindAll().ForEach(dto => {
				ITutorial tutorial;
				// Stored records whose id matches no current definition are skipped.
				if (_tutorialsById.TryGetValue(dto.Id, out tutorial)) {
					tutorial.Initialize(dto.Active, dto.CurrentStepIndex);
				}
			});
			ResumeActiveTutorial();
		}
	}
}
