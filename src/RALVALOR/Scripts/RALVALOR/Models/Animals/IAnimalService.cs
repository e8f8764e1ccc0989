/*
 * Declares the animal service contract: spawning antelope herds, listing herds and live animals,
 * finding animals on a tile, plus saving, loading and Initialize from the inherited interfaces.
 */
using System.Collections.Generic;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Animals
{
    public delegate void AnimalSpawnedHandler(IAnimal animal);

    public interface IAnimalService : IPersistenceService, IInitializable
    {
        public event AnimalSpawnedHandler? OnAnimalSpawned;
        
        Herd<Antelope> SpawnAntelopeHerd(Position position, HerdSize size);
        
        IList<IHerd> Herds { get; }
        
        IReactiveCollection<IAnimal> Animals { get; }
        
        /// <summary>
        /// Returns the animals on the tile at the position, or an empty sequence where no tile
        /// exists.
        /// </summary>
        IEnumerable<IAnimal> FindAll(Position position);
    }
}
