/*
 * Animal contracts. IAnimal combines subject, identity and animation interfaces with herd,
 * hunting, meat, behaviour and visibility members, and it declares depletion and death events. The
 * factory builds antelopes from an id and a position or from a DTO. The repository groups herd and
 * antelope sub-repositories behind a settable NextId. OxAnimation lists two animation states.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Animals
{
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

  public enum OxAnimation
  {
    Walk,
    Stand,
  }
}
