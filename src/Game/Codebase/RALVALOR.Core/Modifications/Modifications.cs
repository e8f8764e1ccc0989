/*
 * Stores changes to the properties of T, grouped by property name, and folds the ones that apply
 * into base values when asked. Each Add shortcut calls the full Add. That method reads the target
 * property's attribute to classify the effect, builds a Modification, and either stacks it onto a
 * matching existing entry or files it under the property name. Calculate applies only those
 * entries that match the current primary or secondary context. Writers take one lock and swap in a
 * copied dictionary when a new property name appears, while readers use the volatile reference
 * without locking. Add, Remove and Clear each raise OnChanged afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Modifications
{
	internal class Modifications<T> : IModifications
	{
		private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Modifications<T>));

		private readonly object _lockInstance = new();

		/// <summary>
		/// Clear restores this dictionary. Nothing is ever inserted into it, because Add copies the
		/// dictionary when a name is missing.
		/// </summary>
		private readonly IReadOnlyDictionary<string, PropertyModifications> _emptyModifications;

		/// <summary>
		/// Volatile so that unlocked readers see the latest reference swapped in by Add or Clear.
		/// </summary>
		private volatile IReadOnlyDictionary<string, PropertyModifications> _modifications;

		/// <summary>
		/// Set on every modification built here. It is also part of the key FindExisting uses to
		/// decide whether to stack.
		/// </summary>
		private readonly IModifierId _modifierId;

		public Modifications(IModifierId modifierId)
		{
			_emptyModifications = _modifications = new Dictionary<string, PropertyModifications>();
			_modifierId = modifierId;
		}

		/// <summary>
		/// Each matching modification's value is added to the running total. For example, base 10
		/// with matching values 2 and -0.5 gives 11.5.
		/// </summary>
		public float Calculate(string propertyName, float baseValue)
		{
			// When nothing is registered, or the property has no entries, the base value comes
			// back unchanged.
			if (_modifications.Count == 0 || !_modifications.TryGetValue(propertyName, out var propertyModifications))
			{
				return baseValue;
			}

			var value = baseValue;
			var allModifications = propertyModifications.FindAll();
			for (var i = 0; i < allModifications.Count; i++)
			{
				var modification = allModifications[i];
				if (MatchesCurrentContexts(modification))
				{
					value += (float)modification.Value();
				}
			}

			return value;
		}

		/// <summary>
		/// Integer sums work the same way. For example, base 5 with matching values +3 and -1 gives
		/// 7.
		/// </summary>
		public int Calculate(string propertyName, int baseValue)
		{
			if (_modifications.Count == 0 || !_modifications.TryGetValue(propertyName, out var propertyModifications))
			{
				return baseValue;
			}

			var value = baseValue;
			var allModifications = propertyModifications.FindAll();
			for (var i = 0; i < allModifications.Count; i++)
			{
				var modification = allModifications[i];
				if (MatchesCurrentContexts(modification))
				{
					value += (int)modification.Value();
				}
			}

			return value;
		}

		/// <summary>
		/// The first matching modification wins, in the order returned by FindAll, and later ones
		/// are ignored. If none match, the base value is returned.
		/// </summary>
		public bool Calculate(string propertyName, bool baseValue)
		{
			if (_modifications.Count == 0 || !_modifications.TryGetValue(propertyName, out var propertyModifications))
			{
				return baseValue;
			}

			var allModifications = propertyModifications.FindAll();
			for (var i = 0; i < allModifications.Count; i++)
			{
				var modification = allModifications[i];

				if (MatchesCurrentContexts(modification))
				{
					return (bool)modification.Value();
				}
			}

			return baseValue;
		}

		/// <summary>
		/// The contexts are static, so the caller must set them before calling Calculate. The
		/// secondary context is checked only when it is set.
		/// </summary>
		private static bool MatchesCurrentContexts(Modification modification)
		{
			return modification.Matches(ModificationsContext.CurrentContext) ||
				(ModificationsContext.CurrentSecondaryContext != null && modification.Matches(ModificationsContext.CurrentSecondaryContext));
		}

		/// <summary>
		/// Only this shortcut passes ignoreIfActive on. The restricted shortcuts below leave it
		/// null.
		/// </summary>
		public void Add<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc, object ignoreIfActive = null!)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				new PhilosophyType[0],
				new BuildingType[0],
				-1,
				new QuadrantId[0],
				new WaterLevel[0],
				new FactionType[0],
				new AgentEmploymentType[0],
				ignoreIfActive
			);
		}


		/// <summary>
		/// Each restricted shortcut fills exactly one restriction slot. The others get empty
		/// arrays, and the journey gets -1, as in the plain Add.
		/// </summary>
		public void AddAgent<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc, params int[] agentIdRestrictions)
		{
			Add(
				id,
				property,
				valueFunc,
				agentIdRestrictions,
				new PhilosophyType[0],
				new BuildingType[0],
				-1,
				new QuadrantId[0],
				new WaterLevel[0],
				new FactionType[0],
				new AgentEmploymentType[0]);
		}

		public void AddPhilosophical<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc,
			params PhilosophyType[] philosophicalGroupRestrictions)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				philosophicalGroupRestrictions,
				new BuildingType[0],
				-1,
				new QuadrantId[0],
				new WaterLevel[0],
				new FactionType[0],
				new AgentEmploymentType[0]);
		}

		public void AddAssignedBuilding<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc, params BuildingType[] assignedBuildings)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				new PhilosophyType[0],
				assignedBuildings,
				-1,
				new QuadrantId[0],
				new WaterLevel[0],
				new FactionType[0],
				new AgentEmploymentType[0]);
		}

		/// <summary>
		/// The journey restriction is a single id, not a params list like the other restrictions.
		/// </summary>
		public void AddJourney<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc,
			int journeyIdRestriction)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				new PhilosophyType[0],
				new BuildingType[0],
				journeyIdRestriction,
				new QuadrantId[0],
				new WaterLevel[0],
				new FactionType[0],
				new AgentEmploymentType[0]);
		}


		public void AddQuadrant<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc,
			params QuadrantId[] quadrantRestrictions)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				new PhilosophyType[0],
				new BuildingType[0],
				-1,
				quadrantRestrictions,
				new WaterLevel[0],
				new FactionType[0],
				new AgentEmploymentType[0]);
		}


		public void AddWaterLevel<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc,
			params WaterLevel[] waterLevelRestrictions)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				new PhilosophyType[0],
				new BuildingType[0],
				-1,
				new QuadrantId[0],
				waterLevelRestrictions,
				new FactionType[0],
				new AgentEmploymentType[0]);
		}


		public void AddFaction<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc,
			params FactionType[] factionRestrictions)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				new PhilosophyType[0],
				new BuildingType[0],
				-1,
				new QuadrantId[0],
				new WaterLevel[0],
				factionRestrictions,
				new AgentEmploymentType[0]);
		}


		public void AddEmployment<TValue>(object id, Expression<Func<T, TValue>> property, Func<TValue> valueFunc,
			params AgentEmploymentType[] employmentRestrictions)
		{
			Add(
				id,
				property,
				valueFunc,
				new int[0],
				new PhilosophyType[0],
				new BuildingType[0],
				-1,
				new QuadrantId[0],
				new WaterLevel[0],
				new FactionType[0],
				employmentRestrictions);
		}

		public void Add<TValue>
		(
			object id,
			Expression<Func<T, TValue>> property,
			Func<TValue> valueFunc,
			int[] agentIdRestrictions,
			PhilosophyType[] philosophicalGroupRestrictions,
			BuildingType[] assignedBuildingRestrictions,
			int journeyIdRestriction,
			QuadrantId[] quadrantRestrictions,
			WaterLevel[] waterLevelRestrictions,
			FactionType[] factionRestrictions,
			AgentEmploymentType[] employmentRestrictions,
			object ignoreIfActive = null!
		)
		{
			// Perk ids must be PerkId values, because FindExisting groups perks by comparing
			// PerkId.Type.
			if (id is PerkType)
			{
				throw new ArgumentException($"PerkType ({id}) used as ID for modification. Should use PerkId");
			}

			// The member name becomes the dictionary key, so any expressions that resolve to the
			// same member name share one entry list.
			var propMemberInfo = property.GetTargetMemberInfo();
			var propertyName = propMemberInfo.Name;
			var multiplicativeAttributes = propMemberInfo.GetCustomAttributes(typeof(MultiplicativeAttribute), true);
			var additiveAttributes = propMemberInfo.GetCustomAttributes(typeof(AdditiveAttribute), true);
			var enablingAttributes = propMemberInfo.GetCustomAttributes(typeof(EnablingAttribute), true);

			ModificationEffectType effectType;
			ModificationEffectTrend effectTrend;
			// Exactly one of the three attributes is required. A property with none, or with for
			// example both Additive and Enabling, throws before anything is stored.
			if (multiplicativeAttributes.Length == 1 && additiveAttributes.Length == 0 && enablingAttributes.Length == 0)
			{
				effectType = ModificationEffectType.Multiplicative;
				effectTrend = ((MultiplicativeAttribute)multiplicativeAttributes[0]).ModificationEffectTrend;
			}
			else if (multiplicativeAttributes.Length == 0 && additiveAttributes.Length == 1 && enablingAttributes.Length == 0)
			{
				effectType = ModificationEffectType.Additive;
				effectTrend = ((AdditiveAttribute)additiveAttributes[0]).ModificationEffectTrend;
			}
			else if (multiplicativeAttributes.Length == 0 && additiveAttributes.Length == 0 && enablingAttributes.Length == 1)
			{
				effectType = ModificationEffectType.Enabling;
				effectTrend = ((EnablingAttribute)enablingAttributes[0]).ModificationEffectTrend;
			}
			else
			{
				throw new ArgumentException($"Property must have either {typeof(MultiplicativeAttribute)}, {typeof(AdditiveAttribute)} or {typeof(EnablingAttribute)} attribute", nameof(property));
			}

			// The value is passed as a delegate and is not evaluated here.
			var modification =
				new Modification(
					id,
					ignoreIfActive,
					propertyName,
					type: typeof(TValue),
					_modifierId,
					effectType,
					effectTrend,
					() => valueFunc(),
					agentIdRestrictions,
					philosophicalGroupRestrictions,
					assignedBuildingRestrictions,
					journeyIdRestriction,
					quadrantRestrictions,
					waterLevelRestrictions,
					factionRestrictions,
					employmentRestrictions);

			// The lock keeps the check-then-insert below from interleaving with another Add,
			// Remove or Clear.
			lock (_lockInstance)
			{
				var existingModification = FindExisting(id, propertyName, _modifierId, effectType, effectTrend);
				// Stacking happens only when both entries support it. The new Modification is then
				// dropped, and its value delegate is stacked onto the existing one.
				if (existingModification.IsPresent && existingModification.Value.SupportsStacking && modification.SupportsStacking)
				{
					modification = existingModification.Value;
					modification.Stack(() => valueFunc()!);
				}
				else
				{
					if (_modifications.TryGetValue(propertyName, out var collection))
					{
						collection.Add(modification);
					}
					else
					{
						// Copy-on-write: a new dictionary holding the old entries plus the new
						// name replaces the reference. A reader that already holds the old
						// dictionary keeps enumerating it unchanged.
						_modifications = new Dictionary<string, PropertyModifications>(_modifications)
						{
							{ propertyName, new PropertyModifications(modification) }
						};
					}
				}
			}

			// This is raised after the lock is released, so handlers run without holding it.
			OnChanged?.Invoke();
		}

		public IEnumerable<Modification> FindAllMatching(ModificationsContext context)
		{
			return FindAll().Where(m => m.Matches(context));
		}

		/// <summary>
		/// Removes every entry with this id under every property name. OnChanged fires even when
		/// nothing matched, and then a warning is logged.
		/// </summary>
		public void Remove(object id)
		{
			var countRemoved = 0;
			lock (_lockInstance)
			{
				foreach (var propertyModifications in _modifications.Values)
				{
					countRemoved += propertyModifications.RemoveAll(modification => modification.Id.Equals(id));
				}
			}

			OnChanged?.Invoke();

			if (countRemoved == 0)
			{
				Logger.LogWarning($"Could not remove Modification with id {id}");
			}
		}

		public void NotifyChange()
		{
			OnChanged?.Invoke();
		}

		/// <summary>
		/// This swaps the reference instead of emptying each collection. PropertyModifications
		/// objects obtained earlier keep their entries.
		/// </summary>
		public void Clear()
		{
			lock (_lockInstance)
			{
				_modifications = _emptyModifications;
			}

			OnChanged?.Invoke();
		}

		public event ModificationChangedHandler? OnChanged;

		public IEnumerable<Modification> FindAllWithoutRestrictions()
		{
			return FindAll().Where(modification => !modification.HasRestrictions);
		}

		/// <summary>
		/// The query is lazy. It reads _modifications when it is enumerated, not when it is
		/// created. By default, entries whose HasEffect is false are skipped.
		/// </summary>
		public IEnumerable<Modification> FindAll(bool mustHaveEffect = true)
		{
			return _modifications.SelectMany(pair => pair.Value.FindAll())
				.Where(pair => !mustHaveEffect || pair.HasEffect);
		}

		/// <summary>
		/// Inherits FindAll's HasEffect filter and keeps only entries whose Id equals the given id.
		/// </summary>
		public IEnumerable<Modification> FindAllById(object id, bool mustHaveEffect = true)
		{
			return FindAll(mustHaveEffect).Where(modification => Equals(modification.Id, id));
		}

		/// <summary>
		/// An entry matches if it has the same id or, for perks, any PerkId of the same Type. It
		/// must also share the property name, modifier id, effect type and trend. So two different
		/// PerkIds of one perk type on the same property are treated as one entry for stacking.
		/// </summary>
		private Optional<Modification> FindExisting(object id, string propertyName, IModifierId categoryId, ModificationEffectType effectType, ModificationEffectTrend effectTrend)
		{
			return (Optional<Modification>) _modifications.SelectMany(pair => pair.Value.FindAll())
				.FirstOrDefault(modification =>
				{
					return (modification.Id.Equals(id) || (id is PerkId perkId && modification.Id is PerkId anyPerkId && perkId.Type == anyPerkId.Type))
						&& modification.PropertyName.Equals(propertyName)
						&& modification.ModifierId == categoryId
						&& modification.EffectType == effectType
						&& modification.EffectTrend == effectTrend;
				});
		}
	}
}
