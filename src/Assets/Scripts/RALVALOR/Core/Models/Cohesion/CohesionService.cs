/*
 * Recomputes a cohesion score on every tick and after a save is loaded, from the alive agent
 * count, the unlocked outposts and the tribe's fear. A threshold is built from a base value plus
 * an outpost component and a fear component, then scaled and offset by the cohesion modifiers.
 * Cohesion is that threshold minus the alive agent count, scaled and offset again, rounded and
 * optionally clamped. OnCohesionChanged is raised only when the final integer differs from the
 * previous one.
 */
using System.Linq;
using JetBrains.Annotations;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Cohesion;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Cohesion
{
	[UsedImplicitly]
	public class CohesionService : ICohesionService, ITickable, IPersistenceObserver
	{
		public event CohesionChangedHandler OnCohesionChanged;

		public float Cohesion => _cohesion;

		public float Threshold => _threshold;

		public float ThresholdBaseValue => _balancing.ThresholdBaseValue;

		public float ThresholdOutpostComponent { get; private set; }

		public float ThresholdFearComponent { get; private set; }

		public int AgentCount => _agentService.AliveAgents.Count;
		
		public CohesionModifiers Modifiers { get; }

		private int _cohesion;
		private int _threshold;

		private readonly CohesionBalancing     _balancing;
		private readonly IAgentService         _agentService;
		private readonly ITribeFearService     _tribeFearService;
		private readonly IQuadrantService      _quadrantService;

		public CohesionService(
			Balancing         balancing,
			Modifiers         modifiers,
			IAgentService     agentService,
			ITribeFearService tribeFearService,
			IQuadrantService  quadrantService
		)
		{
			_balancing        = balancing.Cohesion;
			Modifiers         = modifiers.Cohesion;
			_agentService     = agentService;
			_tribeFearService = tribeFearService;
			_quadrantService  = quadrantService;
		}

		public void Tick(Tick tick)
		{
			UpdateCohesion();
		}

		private void UpdateCohesion()
		{
			var agentCount = _agentService.AliveAgents.Count;

			// If no quadrant is unlocked, the count becomes -1 and the outpost component turns
			// negative.
			var unlockedOutpostCount = _quadrantService.UnlockedQuadrants.Count() - 1; // Does not count the base

			var currentFear = _tribeFearService.Fear.Fear;
			
			ThresholdOutpostComponent = unlockedOutpostCount * (_balancing.OutpostMultiplier + Modifiers.OutpostThresholdMultiplierOffset);
			ThresholdFearComponent    = currentFear          * _balancing.FearEffectMultiplier;
			
			// Example: base 10; three unlocked quadrants give two outposts, times multiplier 2 is
			// 4; fear 6 times 0.5 is 3. With multiplier 1 and offset 0 the threshold is 17, and
			// with 12 alive agents and neutral cohesion modifiers cohesion is 5.
			var floatThreshold = (_balancing.ThresholdBaseValue + ThresholdOutpostComponent + ThresholdFearComponent) * Modifiers.CohesionThresholdMultiplier;
			
			_threshold = Mathf.RoundToInt(floatThreshold + Modifiers.CohesionThresholdOffset);

			var oldCohesion = _cohesion;

			var floatCohesion = (_threshold - agentCount) * Modifiers.CohesionMultiplier;

			_cohesion = Mathf.RoundToInt(floatCohesion + Modifiers.CohesionOffset);

			ClampCohesion();

			if (oldCohesion != _cohesion)
			{
				OnCohesionChanged?.Invoke(_cohesion);
			}
		}

		private void ClampCohesion()
		{
			if (!_balancing.IsCohesionClamped)
			{
				return;
			}

			_cohesion = Mathf.Clamp(_cohesion, _balancing.MinCohesion, _balancing.MaxCohesion);
		}
		/// <summary>
		/// Recalculates right after loading so that Cohesion and Threshold match the loaded state
		/// before the next tick.
		/// </summary>
		public void OnLoaded()
		{
			UpdateCohesion();
		}
	}
}
