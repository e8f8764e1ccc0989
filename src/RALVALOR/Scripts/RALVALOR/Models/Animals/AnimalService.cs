/*
 * Keeps the reactive list of live animals and the list of herds, spawns antelope herds and their
 * members, and saves or loads both through the repository. Initialize wires three subscriptions. A
 * depleted animal leaves the list and its herd, a death sends the dead animal's herd fleeing from
 * where it fell, and a herd's spawn request becomes a new antelope with the next repository id.
 * Every antelope, fresh or loaded, goes through SpawnAntelope, which links herd and animal, places
 * it on its tile, adds it to Animals and raises OnAnimalSpawned. Initialize must run before herds
 * spawn, or their spawn requests create no antelopes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Maps;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using RALVALOR.Core.Util.Randomness;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Animals
{
    public class AnimalService : IAnimalService
    {
        /// <summary>
        /// Holds each spawned animal until its meat is depleted; a dead animal stays listed until
        /// then.
        /// </summary>
        public IReactiveCollection<IAnimal> Animals { get; } = new ReactiveCollection<IAnimal>();
        
        /// <summary>
        /// Exposed through Herds, so herds added there, including in Load, reach the subscriptions
        /// made in Initialize.
        /// </summary>
        private readonly IReactiveCollection<IHerd> _herds = new ReactiveCollection<IHerd>();
        
        private readonly Balancing _balancing;
        private readonly IAnimalRepository _repository;
        private readonly IAnimalFactory _animalFactory;
        private readonly ITileService _tileService;
        private readonly IMapShapeService _mapShapeService;
        private readonly Modifiers _modifiers;
        
        [Inject]
        public AnimalService(Balancing balancing, IAnimalRepository repository, IAnimalFactory animalFactory,
                             ITileService tileService, IMapShapeService mapShapeService, Modifiers modifiers)
            {
                _balancing = balancing;
                _repository = repository;
                _animalFactory = animalFactory;
                _tileService = tileService;
                _mapShapeService = mapShapeService;
                _modifiers = modifiers;
            }
        
        public void Initialize()
        {
            Animals.Observe(animal => animal.OnDepletedAsObservable()).Subscribe(animal =>
            {
                // Removal is driven by depletion, the meat count reaching zero, not by death.
                Animals.Remove(animal);
                
                if(animal is not Antelope antelope)
                    return;
                
                // First throws InvalidOperationException when no antelope herd matches, so each
                // antelope must keep a Herd that is in _herds.
                _herds.OfType<IHerd<Antelope>>().First(herd => herd == antelope.Herd).Members.Remove(antelope);
            }).AddToScene();
            
            Animals.Observe(animal => animal.OnDiedAsObservable()).Subscribe(animal =>
            {
                // The herd flees from the dead animal's position; as above, First throws if the
                // animal's herd is not tracked.
                _herds.First(herd => herd == animal.Herd).SetFlightDestination(animal.CurrentPosition);
            }).AddToScene();
            
            _herds.Observe(herd => herd.OnAnimalShouldSpawnAsObservable().Select(position => Tuple.Create(herd, position)))
                .Subscribe((Tuple<IHerd, Position> tuple) =>
                {
                    var (herd, position) = tuple;
                    
                    // Spawn requests from herds of any other animal type are dropped.
                    if(herd is not IHerd<Antelope> antelopeHerd)
                        return;
                    
                    // NextId++ hands out the current value and then increments it, so with NextId
                    // 5 this antelope gets id 5 and the counter becomes 6; herds draw from the
                    // same counter.
                    var antelope = _animalFactory.NewAntelope(_repository.NextId++, position);
                    
                    SpawnAntelope(antelope, antelopeHerd);
                }).AddToScene();
        }

        /// <summary>
        /// Herd is set before the animal is placed or announced, so anything reacting to Animals or
        /// OnAnimalSpawned can already read the antelope's herd, which CanMoveTo needs.
        /// </summary>
        private void SpawnAntelope(Antelope antelope, IHerd<Antelope> herd)
        {
            antelope.Herd = herd;
            
            herd.Members.Add(antelope);
            _tileService.PlaceAnimal(antelope);
            
            Animals.Add(antelope);
            
            OnAnimalSpawned?.Invoke(antelope);
        }

        public event AnimalSpawnedHandler? OnAnimalSpawned;

        /// <summary>
        /// Creates a herd with a fresh id, registers it, then requests InitialSize spawns, each at
        /// a random in-map position within half the radius; with radius 5 integer division gives 2.
        /// </summary>
        public Herd<Antelope> SpawnAntelopeHerd(Position position, HerdSize size)
        {
            var herd = new Herd<Antelope>(_repository.NextId++, _balancing.Animals.AntelopeHerd, size, position, _modifiers.Herd);
            // The herd joins _herds before its first SpawnAnimal call, so the Initialize
            // subscription can turn those requests into antelopes.
            Herds.Add(herd);

            for (var i = 0; i < size.InitialSize; i++)
            {
                herd.SpawnAnimal(position
                    .WithinDistance(size.Radius / 2) 
                    .Where(_mapShapeService.Shape.Contains) 
                    .TakeRandomOne());
            }

            return herd;
        }

        public IEnumerable<IAnimal> FindAll(Position position)
        {
            // Positions with no tile yield an empty sequence instead of reaching Get.
            return !_tileService.Exists(position) ? Enumerable.Empty<IAnimal>() : _tileService.Get(position).Animals;
        }

        public IList<IHerd> Herds => _herds;
        
        /// <summary>
        /// The repository is cleared first so that animals and herds gone since the last save are
        /// not kept; only antelopes are written as animals.
        /// </summary>
        public void Save()
        {
            _repository.RemoveAll();
            
            Animals.OfType<Antelope>().ForEach(antelope => _repository.Antelopes.Save(antelope.ToDto()));
            _herds.ForEach(herd => _repository.Herds.Save(herd.ToDto()));
        }

        public void Load()
        {
            // Herds are rebuilt first because each antelope below looks up its herd by id.
            _repository.Herds.FindAll().ForEach(dto =>
            {
                var size = new HerdSize(dto.Size.Capacity, dto.Size.InitialSize, dto.Size.Radius);
                
                var antelopeHerd = new Herd<Antelope>(dto.Id, _balancing.Animals.AntelopeHerd, size, Position.Of(dto.Center),
                    dto.FlightDestination != null ? Position.Of(dto.FlightDestination) : null, 
                    _modifiers.Herd, dto.TicksSinceLastSpawn, dto.TicksSinceLastDied);
                
                Herds.Add(antelopeHerd);
            });
            
            // Loaded antelopes go through SpawnAntelope just like new ones, so they are placed,
            // listed and announced through OnAnimalSpawned.
            _repository.Antelopes.FindAll().ForEach(dto =>
            {
                var antelope = _animalFactory.NewAntelope(dto);
                var herd = _herds.OfType<IHerd<Antelope>>().First(herd => herd.Id == dto.HerdId);
                
                SpawnAntelope(antelope, herd);
            });
        }
    }
}
