/*
 * Tracks the selected caravan, clears the selection when that caravan is destroyed, and steps
 * through caravans grouped by type. Zenject calls Initialize, which subscribes to the destruction
 * of the service's caravans for the lifetime of the scene.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Caravan
{
    public class SelectedCaravanService : SelectedService<ICaravan>, ISelectedCaravanService, IInitializable
    {
        private readonly ICaravanService _caravanService;

        [Inject]
        public SelectedCaravanService(
            ICaravanService caravanService
        ) {
            _caravanService = caravanService;
        }

        public void Initialize()
        {
            _caravanService.Caravans.Observe(caravan => caravan.OnDestroyedAsObservable())
                .Subscribe(caravan =>
                {
                    if (Selected == caravan)
                    {
                        ClearSelection();
                    }
                }).AddToScene();
        }
        
        /// <summary>
        /// Stepping needs at least two caravans; with one or none the selection cannot change.
        /// </summary>
        public override bool CanChangeSelection => _caravanService.Caravans.Count > 1;

        //Need to overwrite next and previuos because of caravan types sorting which is not good in general model
        protected override ICaravan GetNextOf(ICaravan element)
        {
            return GetNextOf(element, CaravansSortedByType);
        }
        
        protected override ICaravan GetPreviousOf(ICaravan element)
        {
            return GetPreviousOf(element, CaravansSortedByType);
        }
        
        private IList<ICaravan> CaravansSortedByType
        {
            get
            {
                // The list is rebuilt on every step; OrderBy is stable, so caravans of the same
                // type keep the service's order.
                return _caravanService.Caravans
                    .OrderBy(caravan => caravan.Type)
                    .ToList();
            }
        }
    }
}
