/*
 * Carries the agent, journey or quadrant data that modifications consult, and publishes one
 * instance per thread as the current context while an action runs. Agent and quadrant values come
 * from getters called on each property read, so they reflect the state at that moment rather than
 * at construction. Run holds a lock shared by all instances, so only one context-scoped action
 * runs at a time across threads, and it clears the context it set once the action returns or
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Modifications
{
	public class ModificationsContext
	{
		private readonly IAgentOpinions? _agentOpinions;
		private readonly Func<Optional<BuildingType>>? _assignedBuildingFunc;

		private readonly Func<QuadrantId>? _quadrantIdFunc;
		private readonly Func<WaterLevel>? _waterLevelFunc;
		private readonly Func<IList<FactionType>>? _factionTypesFunc;

		private readonly Func<AgentEmploymentType>? _employmentTypeFunc;

		/// <summary>
		/// Built with no getters and both ids left at 0, so only WithoutAnyRestrictions is
		/// meaningful on it; reading QuadrantId or similar members would invoke a null delegate.
		/// </summary>
		public static readonly ModificationsContext WithoutAnyRestrictionsInstance = new(withoutAnyRestrictions: true);
		private static readonly object Gate = new();

		/// <summary>
		/// ThreadLocal gives every thread its own value, so a context set on one thread is
		/// invisible to the others.
		/// </summary>
		private static ThreadLocal<ModificationsContext?> _currentThreadLocalContext = new ThreadLocal<ModificationsContext?>();
		private static ThreadLocal<ModificationsContext?> _currentThreadLocalSecondaryContext = new ThreadLocal<ModificationsContext?>();

		/// <summary>
		/// Swapping in fresh ThreadLocal holders drops the current and secondary contexts for all
		/// threads at once.
		/// </summary>
		public static void Dispose()
		{
			_currentThreadLocalContext = new ThreadLocal<ModificationsContext?>();
			_currentThreadLocalSecondaryContext = new ThreadLocal<ModificationsContext?>();
		}

		public static ModificationsContext? CurrentContext
		{
			get => _currentThreadLocalContext.Value;
			private set => _currentThreadLocalContext.Value = value;
		}

		// secondary context is used when a modification can be done via different input contexts
		public static ModificationsContext? CurrentSecondaryContext
		{
			get => _currentThreadLocalSecondaryContext.Value;
			private set => _currentThreadLocalSecondaryContext.Value = value;
		}

		public ModificationsContext(
			int agentId,
			IAgentOpinions agentOpinions,
			Func<Optional<BuildingType>> assignedBuildingFunc,
			Func<QuadrantId> quadrantIdFunc,
			Func<WaterLevel> waterLevelFunc,
			Func<IList<FactionType>> factionTypesFunc,
			Func<AgentEmploymentType> employmentTypeFunc)
		{
			_agentOpinions = agentOpinions;
			_assignedBuildingFunc = assignedBuildingFunc;
			AgentId = agentId;
			// -1 marks the id that does not apply to this kind of context.
			JourneyId = -1;
			_quadrantIdFunc = quadrantIdFunc;
			_waterLevelFunc = waterLevelFunc;
			_factionTypesFunc = factionTypesFunc;
			_employmentTypeFunc = employmentTypeFunc;
		}

		/**
		 * Context for journey
		 */
		public ModificationsContext(int journeyId)
		{
			AgentId = -1;
			JourneyId = journeyId;
		}

		/**
		 * Context for quadrant (environment is captured by supplied getter)
		 */
		public ModificationsContext(Func<QuadrantId> quadrantIdFunc, Func<WaterLevel> waterLevelFunc)
		{
			AgentId = -1;
			_quadrantIdFunc = quadrantIdFunc;
			_waterLevelFunc = waterLevelFunc;
		}

		private ModificationsContext(bool withoutAnyRestrictions)
		{
			WithoutAnyRestrictions = withoutAnyRestrictions;
		}

		public bool WithoutAnyRestrictions { get; }

		public int AgentId { get; }

		public int JourneyId { get; }

		/// <summary>
		/// Each read calls the getter again; on a context built without that getter the
		/// null-forgiving call throws NullReferenceException.
		/// </summary>
		public QuadrantId QuadrantId => _quadrantIdFunc!();
		public WaterLevel WaterLevel => _waterLevelFunc!();

		public IList<FactionType> FactionTypes => _factionTypesFunc!();

		public AgentEmploymentType EmploymentType => _employmentTypeFunc!();

		/// <summary>
		/// Converts the philosophy to its faction and compares the agent's opinion category there
		/// against Member; only agent contexts carry opinions, so other kinds throw here.
		/// </summary>
		public bool IsAtLeastMember(PhilosophyType id)
		{
			return _agentOpinions!.GetCategory(id.ToFaction()) >= FactionOpinionCategory.Member;
		}

		public Optional<BuildingType> AssignedBuilding => _assignedBuildingFunc!();

		public void Run(Action action)
		{
			// Gate is shared by all instances, so Run calls on different threads are serialized;
			// the lock is reentrant, which lets an action call Run again on the same thread.
			lock (Gate)
			{
				if (CurrentContext != null && CurrentContext != this)
				{
					throw new ArgumentException("Context is already set to a different instance");
				}

				// A nested Run on the same instance leaves the outer setting in place, so the
				// inner finally does not clear it early.
				var alreadyInContext = CurrentContext == this;

				if (!alreadyInContext)
				{
					CurrentContext = this;
				}

				try
				{
					action();
				}
				finally
				{
					if (!alreadyInContext)
					{
						CurrentContext = null;
					}
				}
			}
		}

		/// <summary>
		/// Unlike the single-context Run, this sets both slots without checking what they held and
		/// clears both to null afterwards.
		/// </summary>
		public void Run(ModificationsContext secondary, Action action)
		{
			lock (Gate)
			{
				CurrentContext = this;
				CurrentSecondaryContext = secondary;
				try
				{
					action();
				}
				finally
				{
					CurrentSecondaryContext = null;
					CurrentContext = null;
				}
			}
		}
	}
}
