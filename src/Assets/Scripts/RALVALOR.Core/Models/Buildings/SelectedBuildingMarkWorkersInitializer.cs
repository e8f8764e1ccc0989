/*
 * Keeps the Marked tag on the workers of whichever building is currently selected. Each selection
 * event cancels the worker-change subscription left from the previous selection and re-tags
 * workers for the new building. If the new building has workers, it subscribes again so the tags
 * are rebuilt on the main thread whenever its worker registration changes. The markedAgents list
 * is the only state shared between these callbacks, and it lets each pass untag exactly what the
 * previous pass tagged.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Buildings.Registrations;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings
{
	public class SelectedBuildingMarkWorkersInitializer : IInitializable
	{
		private readonly ISelectedBuildingService _selectedBuildingService;

		[Inject]
		public SelectedBuildingMarkWorkersInitializer(ISelectedBuildingService selectedBuildingService)
		{
			_selectedBuildingService = selectedBuildingService;
		}


		public void Initialize()
		{
			List<Agent> markedAgents = new List<Agent>();

			var disposable = new CompositeDisposable();

			_selectedBuildingService
				.OnBuildingSelectedAsObservable()
				.Subscribe(tuple =>
				{
					// Disposes the previous building's subscription so its worker changes stop
					// re-marking after the selection moves on.
					disposable.Clear();

					var (_, current) = tuple;
					MarkWorkers(current, markedAgents);

					if (current is IWorkersBuilding workersBuilding)
					{
						workersBuilding.Workers.OnChangedAsObservable()
							.SmartObserveOnMainThread()
							.Subscribe(_ => MarkWorkers(current, markedAgents)).AddTo(disposable);
					}
				}).AddToScene();
		}

		/// <summary>
		/// Untags every previously marked agent, then tags the building's current registrants; a
		/// building without workers leaves nobody marked.
		/// </summary>
		private static void MarkWorkers(IBuilding building, List<Agent> markedAgents)
		{
			foreach (var agent in markedAgents)
			{
				agent.Tags.Remove(Tag.Marked);
			}

			markedAgents.Clear();

			if (building is IWorkersBuilding workersBuilding)
			{
				foreach (var worker in workersBuilding.Workers.Registrants)
				{
					worker.Tags.Add(Tag.Marked);
					markedAgents.Add(worker);
				}
			}
		}
	}
}
