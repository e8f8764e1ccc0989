/*
 * Tracks which building types have been placed in each quadrant, and builds one placement model
 * for each balancing definition. Initialize must run before Buildings or FindByType are used. It
 * subscribes to building placement, records each type in _typesPlaced and then pulses
 * _buildingOfAnyTypePlaced. It also creates each model with callbacks that read _typesPlaced and
 * quadrant status. Each model gets streams filtered to its own type, plus the shared quadrant, act
 * and any-placement streams. Save and Load write and read _typesPlaced as one dto per quadrant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Buildings.BuildingsToPlace
{
    public class BuildingToPlaceService : IBuildingToPlaceService, IInitializable, IPersistenceService
    {
        [Inject]
        public BuildingToPlaceService(
            IBuildingToPlaceRepository repository,
            IBuildingService buildingService,
            IActService actService,
            Balancing balancing,
            Modifiers modifiers,
            ICurrentQuadrantService currentQuadrantService,
            IQuadrantService quadrantService)
        {
            _repository = repository;
            _buildingService = buildingService;
            _actService = actService;
            _balancing = balancing;
            _modifiers = modifiers;
            _currentQuadrantService = currentQuadrantService;
            _quadrantService = quadrantService;
        }

        public void Initialize()
        {
            // The set is updated before the pulse is sent, so a model re-checking its requirements
            // on that pulse already sees the new type through CurrentQuadrantContainsType. The
            // pulse is sent whether or not the type was already recorded.
            _buildingService.OnBuildingPlacedAsObservable()
                .Subscribe(b =>
                {
                    if (!_typesPlaced.ContainsKey(b.QuadrantId))
                    {
                        _typesPlaced[b.QuadrantId] = new HashSet<BuildingType>();
                    }
                    if (_typesPlaced[b.QuadrantId].Contains(b.Type))
                    {
                        _buildingOfAnyTypePlaced.OnNext(Unit.Default);
                    }
                    else
                    {
                        _typesPlaced[b.QuadrantId].Add(b.Type);
                        _buildingOfAnyTypePlaced.OnNext(Unit.Default);
                    }
                })
                .AddToScene();

            Buildings = _balancing.BuildingsToPlace
                .Select(CreateBuildingToPlace)
                .ToList();

            // ToDictionary throws on two definitions with the same type, so each type may appear
            // only once in the balancing.
            _buildingsByType = Buildings.ToDictionary(b => b.Type);
        }

        private IBuildingToPlace CreateBuildingToPlace(BuildingToPlaceDefinition definition)
        {
            var type = definition.Type;

            var modifiers = type.GetModifiers(_modifiers.Buildings);

            var buildingToPlace = new BuildingToPlace(
                definition,
                type.GetBalancing(_balancing.Buildings),
                _modifiers.Buildings.AllBuildings,
                CurrentQuadrantContainsType,
                IsQuadrantUnlocked,
                modifiers);

            // Placement and destruction events for this type only, reduced to the quadrant they
            // happened in; the model counts these per quadrant against its limit.
            var buildingOfSameTypePlaced = _buildingService.OnBuildingPlacedAsObservable()
                .Where(b => b.Type == type)
                .Select(building=>building.QuadrantId);

            var buildingOfSameTypeDestroyed = _buildingService.OnBuildingDestroyedAsObservable()
                .Where(b => b.Type == type)
                .Select(building=>building.QuadrantId);


            var quadrantChanged = _currentQuadrantService.OnCurrentQuadrantIdChangedAsObservable();

            // Merges the change streams of the quadrants that exist when the model is created.
            var quadrantStatusChanged = Observable.Merge(_quadrantService.Quadrants.Select(q => q.OnChangedAsObservable()));

            var currentActChanged = _actService.OnCurrentActAsObservable()
                .Select(act => act.Id);
            buildingToPlace.InitializeDependencies(
                buildingOfSameTypePlaced,
                buildingOfSameTypeDestroyed,
                _buildingOfAnyTypePlaced,
                currentActChanged,
                quadrantChanged,
                quadrantStatusChanged).AddToScene();

            return buildingToPlace;
        }


        public IList<IBuildingToPlace> Buildings { get; private set; }

        /// <summary>
        /// Throws KeyNotFoundException for a type without a definition, and fails on the unset
        /// dictionary if called before Initialize.
        /// </summary>
        public IBuildingToPlace FindByType(BuildingType type) => _buildingsByType[type];

        public void Save()
        {
            // The repository is emptied first so that a quadrant missing from _typesPlaced leaves
            // no old record behind.
            _repository.RemoveAll();

            _typesPlaced.ForEach(pair =>
            {
                _repository.Save(new BuildingToPlaceDto(pair.Key, pair.Value.ToList()));
            });
        }

        public void Load()
        {
            // Records are merged into existing sets rather than replacing them, so types recorded
            // before Load are kept and duplicates collapse in the HashSet.
            _repository.FindAll()
                .ForEach(dto =>
                {
                    if (!_typesPlaced.ContainsKey(dto.Id))
                    {
                        _typesPlaced[dto.Id] = new HashSet<BuildingType>();
                    }
                    dto.PlacedTypes.ForEach(type => _typesPlaced[dto.Id].Add(type));    
                });
        }

        /// <summary>
        /// Passed to each model as its was-placed predicate; returns false when nothing has been
        /// recorded for the current quadrant yet.
        /// </summary>
        private bool CurrentQuadrantContainsType(BuildingType buildingType)
        {
            var currentQuadrantId = _currentQuadrantService.CurrentQuadrantId;
            return _typesPlaced.ContainsKey(currentQuadrantId) && _typesPlaced[currentQuadrantId].Contains(buildingType);
        }

        private bool IsQuadrantUnlocked(QuadrantId quadrantId) => _quadrantService.GetQuadrant(quadrantId).Status == QuadrantStatus.Unlocked;

        private readonly IBuildingToPlaceRepository _repository;

        private readonly IBuildingService _buildingService;

        private readonly ICurrentQuadrantService _currentQuadrantService;

        private readonly IActService _actService;

        private readonly Balancing _balancing;

        private readonly Modifiers _modifiers;

        private readonly IQuadrantService _quadrantService;

        private Dictionary<BuildingType, IBuildingToPlace> _buildingsByType;

        private readonly IDictionary<QuadrantId , ISet<BuildingType>> _typesPlaced = new Dictionary<QuadrantId, ISet<BuildingType>>();
        private readonly ISubject<Unit> _buildingOfAnyTypePlaced = new Subject<Unit>();
    }
}
