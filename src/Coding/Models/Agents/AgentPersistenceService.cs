/*
 * Saves and restores agents through the repository. Save empties the repository, then calls
 * BeforeSave on each alive agent and each disappeared agent and stores its DTO. Load turns every
 * stored DTO into an agent through the factory and sends it to SpawnAgent or AddDisappearedAgent
 * by its IsDisappeared flag.
 */
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using Zenject;
using System.Linq;

namespace RALVALOR.Core.Models.Agents
{
    public class AgentPersistenceService : IPersistenceService
    {

        private readonly IAgentService _service;
        private readonly IAgentRepository _repository;
        private readonly IAgentFactory _agentFactory;

        [Inject]
        public AgentPersistenceService(IAgentService service, IAgentRepository repository, IAgentFactory agentFactory)
        {
            _service = service;
            _repository = repository;
            _agentFactory = agentFactory;
        }

        public void Save()
        {
            // Clearing first keeps agents that are no longer in either service list from staying
            // in the repository.
            _repository.RemoveAll();
            _service.AliveAgents.ForEach(agent =>
            {
                agent.BeforeSave();
                _repository.Save(agent.ToDto());
            });
            _service.DisappearedAgents.ForEach(agent =>
            {
                agent.BeforeSave();
                _repository.Save(agent.ToDto());
            });
        }

        public void Load()
        {
            _repository.FindAll().Select(_agentFactory.NewAgent).ForEach(agent =>
            {
                if (!agent.IsDisappeared)
                {
                    _service.SpawnAgent(agent);
                }
                else
                {
                    _service.AddDisappearedAgent(agent);
                }
            });
            // Commit runs once, after every loaded agent has been handed to the service.
            _service.Commit();
        }
    }
}
