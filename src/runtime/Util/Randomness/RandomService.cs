using System;
using RALVALOR.Core.Persistence;
using Zenject;

namespace RALVALOR.Core.Util.Randomness
{
    // Seeds the game's random sequence for a new game; saves its state and restores it with a save game,
    // so a loaded game continues the same sequence.
    public class RandomService : IInitializable, IPersistenceService
    {
        private readonly RandomRepository _repository;

        [Inject]
        public RandomService(RandomRepository repository)
        {
            _repository = repository;
        }

        public void Initialize()
        {
            UnityEngine.Random.InitState(Environment.TickCount);
        }

        public void Save()
        {
            _repository.Save(new RandomDto(UnityEngine.Random.state));
        }

        public void Load()
        {
            _repository.FindOne().IfPresent(dto => UnityEngine.Random.state = dto.State);
        }
    }
}
