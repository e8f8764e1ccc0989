/*
 * Decides whether shadow death takes an agent and where its tentacle appears. It applies only when
 * sunlight intensity is exactly zero, and an agent inside the fire's outer light radius is never
 * taken. Otherwise the chance grows with the darkness at the agent's position, the modifier
 * multiplier and offset, and the tribe's fear above 25.
 */
using JetBrains.Annotations;
using RALVALOR.Core.Balancings.Death.Shadow;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.Tribe.Fear;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Death.Shadow
{
	public class ShadowDeath : IDeath
	{
		private readonly ITheFireService       _theFireService;
		private readonly ILightService         _lightService;
		private readonly ShadowDeathBalancing  _balancing;
		private readonly ShadowDeathModifiers  _modifiers;
		
		private readonly ISunlightService      _sunlightService;
		private readonly ITribeFearService     _tribeFearService;

		public DeathType Type => DeathType.Shadow;

		public ShadowDeath([NotNull] ITheFireService      theFireService,
		                   [NotNull] ILightService        lightService,
		                   [NotNull] ShadowDeathBalancing balancing,
		                   [NotNull] ShadowDeathModifiers modifiers,
		                   [NotNull] ISunlightService     sunlightService,
		                   [NotNull] ITribeFearService    tribeFearService)
		{
			_theFireService  = theFireService;
			_lightService    = lightService;
			_balancing       = balancing;
			_modifiers       = modifiers;
			_sunlightService = sunlightService;
			_tribeFearService = tribeFearService;
		}

		public bool ShouldKill(Agent agent)
		{
			var firePosition  = _theFireService.TheFire.Center;
			var fireLightSize = _theFireService.TheFire.Light.OuterRadius;
			var baseFactor    = _balancing.BaseFactor;
			
			var  shadowDeathMultiplier                = 1f;
			var  shadowDeathOffset                    = 0f;
			var  tribeFearModifierMultiplier          = 0f;

			// Modifier values are read inside the agent's ModificationsContext.Run callback and
			// copied to the locals. Only fear above 25 counts: fear 40 gives 15 times the per-fear
			// multiplier, and fear 20 gives 0.
			agent.ModificationsContext.Run(() =>
			{
				shadowDeathOffset                    = _modifiers.ProbabilityOffset;
				shadowDeathMultiplier                = _modifiers.ProbabilityMultiplier; 
				var tribeFearModifier = Mathf.Clamp(_tribeFearService.Fear.Fear - 25, 0, float.MaxValue);
				tribeFearModifierMultiplier = _modifiers.ProbabilityMultiplierPerTribeFearOverTwentyFive * tribeFearModifier;
			});
			
			var position       = agent.CurrentPosition;

			// Also returns false, before any light is sampled, when the sum of multiplier, offset
			// and fear term is zero or negative.
			if (position.DistanceTo(firePosition) <= fireLightSize || (shadowDeathMultiplier + shadowDeathOffset + tribeFearModifierMultiplier) <= 0f)
			{
				return false;
			}
			
			var lightIntensity = _lightService.GetLightAt(position);
			var shadow         = 1 - lightIntensity;

			// Example: base factor 0.2 and light 0.25 give shadow 0.75. With multiplier 1, offset
			// 0 and a fear term of 0.05, the value passed to Evaluate is 0.2*0.75*1+0+0.05 = 0.2.
			return (baseFactor * shadow * shadowDeathMultiplier + shadowDeathOffset + tribeFearModifierMultiplier).Evaluate();
		}

		public Position GetTentaclePosition(Agent agent)
		{
			var position = agent.CurrentPosition;
			
			// Candidates at distance 6 from the agent are keyed by their distance to the fire
			// centre for SelectMax, and one result is then taken at random.
			return position.AtDistance(6)
			               .SelectMax(p => p.DistanceTo(_theFireService.TheFire.Center))
			               .TakeRandomOne();
		}

		public bool PreconditionFulfilled(Tick tick)
		{
			return _sunlightService.LightIntensity == 0;
		}
	}
}
