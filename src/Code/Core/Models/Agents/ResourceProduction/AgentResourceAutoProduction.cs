/*
 * Turns an agent's daily auto-production amounts into per-tick shares and publishes them as
 * events. CreateProduction subscribes to each resource's production-amount modifications and
 * rewrites that resource's entry in a shared dictionary whenever they change. Tick reads the
 * dictionary and raises OnResourceAutoProduced once per entry, with the amount divided by 480 and
 * a target quadrant. The extension class wraps the event as an observable, and
 * AgentResourceAutoProductionResult is the immutable payload.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Balancings.Agents;
using RALVALOR.Core.Balancings.Agents.AutoResourceProduction;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;

namespace RALVALOR.Core.Models.Agents.ResourceProduction
{
	public class AgentResourceAutoProduction : ITickable
	{
		/// <summary>
		/// Initialised before the constructor body runs, so CreateProduction can add its
		/// subscriptions to it; the set is passed to AddToScene, and this class has no Dispose of
		/// its own.
		/// </summary>
		private readonly CompositeDisposable _disposables = new CompositeDisposable();
		private readonly Func<QuadrantId> _agentQuadrantFunc;
		private readonly AgentModifiers _modifiers;
		private readonly ModificationsContext _modificationsContext;
		private readonly IDictionary<ResourceType, float> _autoProduction;

		public event ResourceAutoProducedHandler OnResourceAutoProduced;

		public AgentResourceAutoProduction(Func<QuadrantId> agentQuadrantFunc, AgentModifiers modifiers, ModificationsContext modificationsContext)
		{
			_agentQuadrantFunc = agentQuadrantFunc;
			_modifiers = modifiers;
			_modificationsContext = modificationsContext;
			_autoProduction = CreateProduction();
			_disposables.AddToScene();
		}

		private IDictionary<ResourceType, float> CreateProduction()
		{
			// An entry appears only when a change notification arrives, so the dictionary can stay
			// empty, and Tick then emits nothing.
			Dictionary<ResourceType, float> production = new();
			foreach (SingleAgentResourceAutoProductionModifiers resourceProductionModifiers in _modifiers.AutoResourceProduction.GetAll())
			{
				resourceProductionModifiers.DailyProductionAmountModifications
					.OnChangedAsObservable()
					.Select(_ => resourceProductionModifiers.DailyProductionAmountModifications.FindAllMatching(_modificationsContext))
					.Subscribe(_ =>
					{
						// DailyProductionAmount is read inside ModificationsContext.Run, so the
						// stored value is the one produced under this agent's modifications
						// context.
						_modificationsContext.Run(() =>
						{
							production.TryAdd(resourceProductionModifiers.ResourceType, resourceProductionModifiers.DailyProductionAmount);
							production[resourceProductionModifiers.ResourceType] = resourceProductionModifiers.DailyProductionAmount;
						});
					}).AddTo(_disposables);
			}

			return production;
		}

		public void Tick(Tick tick)
		{
			if (_autoProduction.Count == 0)
			{
				return;
			}

			foreach ((ResourceType resourceType, float amount) in _autoProduction)
			{
				// Quadrant-independent resources always go to Center; others use the agent's
				// quadrant, looked up again for each resource on every tick.
				QuadrantId quadrantId = resourceType.IsQuadrantIndependent() ? QuadrantId.Center : _agentQuadrantFunc.Invoke();

				// Example: a stored amount of 24 is emitted as 24 / 480 = 0.05.
				float fractionAmount = amount / 480.0f;
				OnResourceAutoProduced?.Invoke(new AgentResourceAutoProductionResult(resourceType, fractionAmount, quadrantId));
			}
		}
	}

	public static class AgentResourceAutoProductionExtensions
	{
		public static IObservable<AgentResourceAutoProductionResult> OnResourceAutoProducedAsObservable(this AgentResourceAutoProduction agentResourceAutoProduction)
		{
			// Bridges the C# event to UniRx: the conversion lambda adapts the observer callback to
			// the handler delegate, and subscribing or disposing adds or removes it on the event.
			return Observable.FromEvent<ResourceAutoProducedHandler, AgentResourceAutoProductionResult>(
				h => result => h(result),
				h => agentResourceAutoProduction.OnResourceAutoProduced += h,
				h => agentResourceAutoProduction.OnResourceAutoProduced -= h
			);
		}
	}

	public readonly struct AgentResourceAutoProductionResult
	{
		public ResourceType ResourceType { get; }
		public float Amount { get; }
		public QuadrantId QuadrantId { get; }

		public AgentResourceAutoProductionResult(ResourceType resourceType, float amount, QuadrantId quadrantId)
		{
			ResourceType = resourceType;
			Amount = amount;
			QuadrantId = quadrantId;
		}
	}
}
