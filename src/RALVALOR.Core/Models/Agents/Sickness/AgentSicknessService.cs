/*
 * Spreads sickness between interacting agents by granting the Sick perk. Initialize subscribes to
 * the interaction stream. Each interaction then makes two independent attempts, one in each
 * direction, using the source agent's spreading probability as read under its modifications
 * context.
 */
using System;
using RALVALOR.Core.AgentBehaviour.Interactions;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Agents.Sickness
{
	public class AgentSicknessService : IInitializable
	{
		private readonly IAgentInteractionService _agentInteractionService;
		private readonly IPerkService _perkService;

		[Inject]
		public AgentSicknessService(IAgentInteractionService agentInteractionService, IPerkService perkService)
		{
			_agentInteractionService = agentInteractionService;
			_perkService = perkService;
		}

		public void Initialize()
		{
			_agentInteractionService.OnAgentInteractedAsObservable().Subscribe(HandleAgentInteraction).AddToScene();
		}

		private void HandleAgentInteraction(Tuple<Agent, Agent> tuple)
		{
			(Agent agent1, Agent agent2) = tuple;
			AttemptSpread(agent1, agent2);
			AttemptSpread(agent2, agent1);
		}

		private void AttemptSpread(Agent from, Agent to)
		{
			float probability = 0;
			// Starts from 0 and adds the offset inside Run, so the value used is the one the
			// source's context yields there.
			from.ModificationsContext.Run(() => probability += from.SicknessSpreadingProbabilityOffset);
			// The roll happens before the perk check, so it is made even for a target that is
			// already sick. Such a target is skipped, so this service never adds the perk to it
			// twice.
			if (probability.Evaluate() && !_perkService.AgentHasPerk(to.Id, PerkType.Sick))
			{
				_perkService.Add(PerkType.Sick, to.Id);
			}
		}
	}
}
