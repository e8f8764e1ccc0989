using System.Collections.Generic;

namespace RALVALOR.Core.Models.Animals
{
  public delegate void AnimalShouldSpawnAtHandler(Models.Position position);

  public delegate void AnimalSpawnedHandler(IAnimal animal);

  public delegate void DepletedHandler();

  public delegate void DiedHandler();

  public interface IAnimal : ISubject, IIdentifiable, IAnimationPerformer<AnimalAnimation>
  {
    event DepletedHandler OnDepleted;
    event DiedHandler OnDied;
    bool IsDead { get; }
    bool IsAlive { get; }
    bool IsInjured { get; }
    IHerd Herd { get; }
    void Hunt(int damage);
    IMeat Meat { get; }
    BehaviourTree.IContextualizedBehaviour Behaviour { get; }
    Visibility.IVisibility Visibility { get; }

  }

  public interface IAnimalFactory
  {

    Antelope NewAntelope(int id, Position position);

    Antelope NewAntelope(AntelopeDto dto);
  }

  public interface IAnimalRepository : Persistence.IRepository
  {
    IHerdRepository Herds { get; }
    IAntelopeRepository Antelopes { get; }
    int NextId { get; set; }
    void RemoveAll();
  }

  public interface IAnimalService
  {
    event AnimalSpawnedHandler OnAnimalSpawned;
    Herd<Antelope> SpawnAntelopeHerd(Position position, HerdSize size);
    UniRx.IReactiveCollection<IAnimal> Animals { get; }
    IList<IHerd> Herds { get; }
    IEnumerable<IAnimal> FindAll(Position position);
  }

  public interface IHerd : Time.ITickable
  {
    int Id { get; }

    bool IsWithingRadius(Position position);
    Position HerdCenter { get; }
    Position FlightDestination { get; }

    event AnimalShouldSpawnAtHandler OnAnimalShouldSpawnAt;

    void SpawnAnimal(Position position);

    void SetFlightDestination(Position positionToFleeFrom);

    HerdDto ToDto();
  }

  public interface IHerd<T> : IHerd, Time.ITickable
    where T : class, IAnimal
  {
    IList<T> Members { get; }

  }

  public enum OxAnimation
  {
    Walk,
    Stand,
  }
}
