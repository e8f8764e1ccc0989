/*
 * Keeps the selected hive among those the player can see, where a hive counts as explored once any
 * of its tiles is explored. Initialize must run for the subscriptions to exist: it clears the
 * selection when the selected hive is destroyed and moves the Selected tag on each selection
 * change. Next and previous steps walk the explored hives ordered by descending R, then ascending
 * Q, rebuilt on every call.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Locust.Hives;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Locust.Selection
{
    public class SelectedLocustHiveService : SelectedService<ILocustHive>, ISelectedLocustHiveService, IInitializable
    {
        private readonly ILocustHiveService _locustHiveService;
        private readonly ITileService _tileService;

        [Inject]
        public SelectedLocustHiveService(ILocustHiveService locustHiveService, ITileService tileService)
        {
            _locustHiveService = locustHiveService;
            _tileService = tileService;
        }

        public void Initialize()
        {
            _locustHiveService
                .OnAnyHiveDestroyedAsObservable()
                .Subscribe(destroyedHive =>
                {
                    // Interface types can't define operators, so this compares references.
                    if (Selected == destroyedHive.Item1)
                    {
                        ClearSelection();
                    }
                })
                .AddToScene();

            this.OnSelectionChangedAsObservable()
                .Subscribe(selection => HandleSelectionChanged((selection.Item1, selection.Item2)))
                .AddToScene();
        }

        /// <summary>
        /// With one or no explored hive there is nothing to step to.
        /// </summary>
        public override bool CanChangeSelection => ExploredLocustHiveCount > 1;

        protected override ILocustHive GetNextOf(ILocustHive element) => GetNextOf(element, LocustHivesSorted);

        protected override ILocustHive GetPreviousOf(ILocustHive element) => GetPreviousOf(element, LocustHivesSorted);

        private int ExploredLocustHiveCount => _locustHiveService.Hives.Count(locustHive =>
            locustHive.Positions.Any(position => _tileService.Get(position).IsExplored));

        /// <summary>
        /// Uses the same explored filter as ExploredLocustHiveCount, so its length equals that
        /// count; a new list is built on every access.
        /// </summary>
        private IList<ILocustHive> LocustHivesSorted => _locustHiveService.Hives
            .Where(locustHive => locustHive.Positions.Any(position => _tileService.Get(position).IsExplored))
            .OrderByDescending(locustHive => locustHive.Center.R)
            .ThenBy(locustHive => locustHive.Center.Q)
            .ToList();

        private void HandleSelectionChanged((ILocustHive newlySelected, ILocustHive previouslySelected) selectionTuple)
        {
            (var prev, var curr) = selectionTuple;
            // Either side can be null, as when nothing was selected before or the selection was
            // cleared.
            prev?.Tags.Remove(Tag.Selected);
            curr?.Tags.Add(Tag.Selected);
        }
    }
}
