/*
 * Kills active agents by water or shadow death each tick, and also exposes manual kills and the
 * water death probability. Tick first checks both deaths' preconditions for the tick and returns
 * early if neither holds. Otherwise it walks the active agents inside each agent's modifications
 * context and lets water, then shadow, decide whether to kill. Every kill goes through the private
 * Kill, which makes the agent disappear, records it in the per-tick list and raises
 * OnDeathAppeared with the tentacle position. The extension class maps death types to disappearing
 * reasons and perk types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Death.Shadow;
using RALVALOR.Core.Models.Death.Water;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Death
{
	/// <summary>
	/// This service is responsible for killing agents.
	/// In each tick, it can select some agents and kill them.
	/// The chance of each kill depends on the type of death (<see cref="IDeath"/>).
	/// </summary>
	[UsedImplicitly]
	public class DeathService : IDeathService, ITickable
	{
		public event DeathAppearedHandler OnDeathAppeared;

		/// <summary>
		/// Agents killed during the current tick; cleared at the start of each Tick and filled by
		/// the private Kill, including kills requested through the public Kill.
		/// </summary>
		private readonly IList<Agent> _killedAgents = new List<Agent>();

		private readonly WaterDeath _waterDeath;
		private readonly ShadowDeath _shadowDeath;
		private readonly IAgentService _agentService;

		public DeathService(IAgentService                   agentService,
		                    Balancing                       balancing,
		                    Modifiers                       modifiers,
		                    ITileService                    tileService,
		                    IWaterService                   waterService,
		                    ITheFireService                 theFireService,
		                    ILightService                   lightService,
		                    ISunlightService                sunlightService,
		                    ITribeFearService               tribeFearService)
		{
			_agentService   = agentService;
			_waterDeath     = new WaterDeath(tileService, waterService, balancing.Death.WaterDeath, modifiers.Death.WaterDeath);
			_shadowDeath    = new ShadowDeath(theFireService, lightService, balancing.Death.ShadowDeath, modifiers.Death.ShadowDeath, sunlightService, tribeFearService);
		}

		public void Tick(Tick tick)
		{
			_killedAgents.Clear();

			// Preconditions are evaluated once per tick rather than per agent, so the agent loop
			// only runs when at least one death may apply.
			var isWaterDeathFulfilled  = _waterDeath.PreconditionFulfilled(tick);
			var isShadowDeathFulfilled = _shadowDeath.PreconditionFulfilled(tick);

			if (!isWaterDeathFulfilled && !isShadowDeathFulfilled)
			{
				return;
			}

			_agentService.ActiveAgents.ForEach(agent =>
			{
				if (!agent.CanDisappear)
				{
					return;
				}

				// Skips agents already recorded as killed in this tick.
				if (_killedAgents.Contains(agent))
				{
					return;
				}

				agent.ModificationsContext.Run(() =>
				{
					// Water is tried first, and shadow only when water's precondition failed or
					// water chose not to kill, so each agent dies at most once here.
					if (isWaterDeathFulfilled          && _waterDeath.ShouldKill(agent))  Kill(agent, _waterDeath);
					else if (isShadowDeathFulfilled && _shadowDeath.ShouldKill(agent)) Kill(agent, _shadowDeath);
				});
			});
		}

		public void Kill(Agent agent, DeathType deathType)
		{
			Kill(agent, GetDeathForType(deathType));
		}

		public float GetWaterProbability(WaterLevel waterLevel)
		{
			var result = 0f;

			// Evaluated inside the shared unrestricted modifications context instead of an agent's
			// own context, which is what Tick uses.
			Modifications.ModificationsContext.WithoutAnyRestrictionsInstance.Run(() =>
				result = _waterDeath.GetWaterProbability(waterLevel));

			return result;
		}

		public int WaterDeathCheckIntervalInTicks => _waterDeath.CheckIntervalInTicks;

		private void Kill(Agent agent, IDeath death)
		{
			agent.Disappear(death.Type.AssociatedDisappearingReason());

			_killedAgents.Add(agent);
			// The tentacle position is computed after Disappear, from the agent's current
			// position.
			OnDeathAppeared?.Invoke(death.Type, agent, death.GetTentaclePosition(agent));
		}

		private IDeath GetDeathForType(DeathType deathType)
		{
			// Death types other than Shadow and Water throw ArgumentOutOfRangeException.
			return deathType switch
			{
				DeathType.Shadow => _shadowDeath,
				DeathType.Water         => _waterDeath,
				_ => throw new ArgumentOutOfRangeException(nameof(deathType), deathType, null)
			};
		}
	}

	public static class DeathTypeExtensions
	{
		public static DisappearingReason AssociatedDisappearingReason(this DeathType deathType)
		{
			return deathType switch
			{
				DeathType.Shadow => DisappearingReason.ShadowDeath,
				DeathType.Water         => DisappearingReason.WaterDeath,
				_ => throw new ArgumentOutOfRangeException(nameof(deathType), deathType, null)
			};
		}
		
		public static bool AppliesPerk(this DeathType deathType)
		{
			return true;
		}
		
		public static Perks.Definitions.PerkType GetPerkType(this DeathType deathType)
		{
			return deathType switch
			{
				DeathType.Shadow => Perks.Definitions.PerkType.ShadowDeathFearIncrease,
				DeathType.Water         => Perks.Definitions.PerkType.WaterDeathFearIncrease,
				_ => throw new ArgumentOutOfRangeException(nameof(deathType), deathType, null)
			};
		}
	}
}
