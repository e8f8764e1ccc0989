/*
 * Adapts the three-argument OnDeathAppeared event into a UniRx stream of tuples. Subscribers get
 * the death type, the agent and the tentacle spawn position as Item1, Item2 and Item3 of one
 * value.
 */
using System;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Observable = UniRx.Observable;

namespace RALVALOR.Core.Models.Death
{
	public static class DeathServiceExtensions
	{
		public static IObservable<Tuple<DeathType, Agents.Agent, Position>> OnDeathAppearedAsObservable(this IDeathService service)
		{
			return Observable.FromEvent<DeathAppearedHandler, Tuple<DeathType, Agents.Agent, Position>>(
				h => (type, agent, tentacleSpawnPosition) => h.Invoke(Tuple.Create(type, agent, tentacleSpawnPosition)),
				h => service.OnDeathAppeared += h,
				h => service.OnDeathAppeared                                                -= h
			);
		}
	}
}
