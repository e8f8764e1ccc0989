/*
 * Wraps a Modifications<T> set for one bool property of T, so game rules can switch that property
 * on within a chosen scope. The public constructors differ only in the modifier identity they
 * build (not player facing, category, building, building category, need, tribe attribute or agent
 * attribute), and each passes it to the private one. Each Enable method adds a modification whose
 * value is always true. It is either unrestricted or limited to agents, a journey, water levels, a
 * faction or assigned buildings. Calculate hands the property name and base value to the inner
 * set, whose change notifications are relayed through OnChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Modifications.Modifiers;

namespace RALVALOR.Core.Modifications
{
    public class BoolModifications<T> : IBoolModifications
    {
        private readonly string _propertyName;
        /// <summary>
        /// The Enable methods pass on this expression, while Calculate passes _propertyName.
        /// </summary>
        private readonly Expression<Func<T, bool>> _property;
        private readonly Modifications<T> _modifications;
        public event ModificationChangedHandler OnChanged;

        public BoolModifications(
            string propertyName,
            Expression<Func<T, bool>> property
        ) : this(NotPlayerFacingModifier.Instance, propertyName, property) { }

        public BoolModifications(
            ModifierCategoryId categoryId,
            string propertyName,
            Expression<Func<T, bool>> property
        ) : this(new ModifierCategoryModifier(categoryId), propertyName, property) { }

        public BoolModifications(
            ModifierCategoryId categoryId,
            BuildingType buildingType,
            string propertyName,
            Expression<Func<T, bool>> property
        ) : this(new BuildingModifier(categoryId, buildingType), propertyName, property) { }

        public BoolModifications(
            ModifierCategoryId categoryId,
            BuildingCategory buildingCategory,
            string propertyName,
            Expression<Func<T, bool>> property
        ) : this(new BuildingCategoryModifier(categoryId, buildingCategory), propertyName, property) { }

        public BoolModifications(
            ModifierCategoryId categoryId,
            NeedType needType,
            string propertyName,
            Expression<Func<T, bool>> property
        ) : this(new NeedModifier(categoryId, needType), propertyName, property) { }

        public BoolModifications(
            TribeAttributeType tribeAttributeType,
            string propertyName,
            Expression<Func<T, bool>> property
        ) : this(new TribeAttributeModifier(tribeAttributeType), propertyName, property) { }

        public BoolModifications(
            AgentAttributeType agentAttributeType,
            string propertyName,
            Expression<Func<T, bool>> property
        ) : this(new AgentAttributeModifier(agentAttributeType), propertyName, property) { }

        private BoolModifications(
            IModifierId categoryId,
            string propertyName,
            Expression<Func<T, bool>> property
            )
        {
            _propertyName = propertyName;
            _property = property;

            // The target-typed new creates the inner set with the chosen modifier identity.
            _modifications = new(categoryId);
            // Relays changes; OnChanged is read when the event fires, so handlers added later
            // still receive them.
            _modifications.OnChanged += () => OnChanged?.Invoke();
        }

        public IEnumerable<Modification> FindAll(bool mustHaveEffect = true) => _modifications.FindAll(mustHaveEffect);
        public IEnumerable<Modification> FindAllWithoutRestrictions() => _modifications.FindAllWithoutRestrictions();
        public IEnumerable<Modification> FindAllById(object id, bool mustHaveEffect = true) => _modifications.FindAllById(id, mustHaveEffect);
        public IEnumerable<Modification> FindAllMatching(ModificationsContext context) => _modifications.FindAllMatching(context);

        public void Remove(object id) => _modifications.Remove(id);
        public void Clear() => _modifications.Clear();
        public void NotifyChange() => _modifications.NotifyChange();

        /// <summary>
        /// The result is whatever the inner set computes for _propertyName from baseValue; this
        /// class adds no logic of its own.
        /// </summary>
        public bool Calculate(bool baseValue) => _modifications.Calculate(_propertyName, baseValue);

        /// <summary>
        /// Passes null in the slot where the other Enable methods pass their restrictions.
        /// </summary>
        public void Enable(object id) => _modifications.Add(id, _property, () => true, null);
        public void EnableAgent(object id, params int[] agentIdRestrictions) => _modifications.AddAgent(id, _property, () => true, agentIdRestrictions);
        public void EnableJourney(object id, int journeyId) => _modifications.AddJourney(id, _property, () => true, journeyId);
        public void EnabledWaterLevels(object id, params WaterLevel[] waterLevels) => _modifications.AddWaterLevel(id, _property, () => true, waterLevels);
        /// <summary>
        /// The single faction is wrapped in an array because the inner call takes several factions.
        /// </summary>
        public void EnableFaction(object id, FactionType factionType) => _modifications.AddFaction(id, _property, () => true, new[] { factionType });
        public void EnableAssignedBuilding(object id, params BuildingType[] buildingTypes) => _modifications.AddAssignedBuilding(id, _property, () => true, buildingTypes);
    }
}
