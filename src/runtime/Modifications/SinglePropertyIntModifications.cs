/*
 * Int counterpart of the float wrapper: it binds one int property of T to an inner
 * Modifications<T> store plus a display modifier id chosen by constructor overload. The private
 * constructor builds the store and relays its change event. Queries, removal and Calculate
 * delegate directly, and every Add supplies the stored property expression. The two-argument
 * constructor uses the shared NotPlayerFacingModifier instance instead of building a new id.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Water;

namespace RALVALOR.Core.Modifications
{
    public class SinglePropertyIntModifications<T> : ISinglePropertyIntModifications
    {
        /// <summary>
        /// Used only by Calculate to identify the property to the store.
        /// </summary>
        private readonly string _propertyName;
        /// <summary>
        /// Passed to every Add; stored independently of _propertyName, with no check that both
        /// refer to the same property.
        /// </summary>
        private readonly Expression<Func<T, int>> _property;
        /// <summary>
        /// Store holding all modifications for this property, created once per wrapper.
        /// </summary>
        private readonly Modifications<T> _modifications;
        /// <summary>
        /// Re-raised for every store OnChanged through the relay in the private constructor.
        /// </summary>
        public event ModificationChangedHandler OnChanged;

        /// <summary>
        /// Public constructors only choose the modifier id; the remaining arguments go unchanged to
        /// the private constructor.
        /// </summary>
        public SinglePropertyIntModifications(
            BasicTraitType basicTraitType,
            string propertyName,
            Expression<Func<T, int>> property
            ) : this(new BasicTraitModifier(basicTraitType), propertyName, property) { }

        /// <summary>
        /// Need modifiers display the need's short name before the category name.
        /// </summary>
        public SinglePropertyIntModifications(
            ModifierCategoryId categoryId,
            NeedType needType,
            string propertyName,
            Expression<Func<T, int>> property
            ) : this(new NeedModifier(categoryId, needType), propertyName, property) { }

        public SinglePropertyIntModifications(
            AgentAttributeType agentAttributeType,
            string propertyName,
            Expression<Func<T, int>> property
            ) : this(new AgentAttributeModifier(agentAttributeType), propertyName, property) { }
        
        /// <summary>
        /// Every wrapper built this way shares the single NotPlayerFacingModifier, whose Localize
        /// throws, so its modifications must not be given display text.
        /// </summary>
        public SinglePropertyIntModifications(
            string propertyName,
            Expression<Func<T, int>> property
            ) : this(NotPlayerFacingModifier.Instance, propertyName, property) { }
        
        public SinglePropertyIntModifications(
            FactionType factionType,
            AgentAttributeType agentAttributeType,
            string propertyName,
            Expression<Func<T, int>> property
            ) : this(new FactionAgentModifier(factionType, agentAttributeType), propertyName, property) { }

        public SinglePropertyIntModifications(
            ModifierCategoryId categoryId,
            BuildingType buildingType,
            string propertyName,
            Expression<Func<T, int>> property
            ) : this(new BuildingModifier(categoryId, buildingType), propertyName, property) { }

        public SinglePropertyIntModifications(
            ModifierCategoryId categoryId,
            BuildingCategory buildingCategory,
            string propertyName,
            Expression<Func<T, int>> property
            ) : this(new BuildingCategoryModifier(categoryId, buildingCategory), propertyName, property) { }

        /// <summary>
        /// With a CaravanType the id is a CaravanModifier; the single-argument CaravanAttributeType
        /// overload below picks CaravanAttributeModifier instead, so the argument count decides
        /// which one is used.
        /// </summary>
        public SinglePropertyIntModifications(
            CaravanAttributeType categoryId,
            CaravanType caravanType,
            string propertyName,
            Expression<Func<T, int>> property
        ) : this(new CaravanModifier(categoryId, caravanType), propertyName, property) { }

        public SinglePropertyIntModifications(
            TribeAttributeType tribeAttributeType,
            string propertyName,
            Expression<Func<T, int>> property) : this(new TribeAttributeModifier(tribeAttributeType), propertyName, property) { }

        public SinglePropertyIntModifications(
            ModifierCategoryId categoryId,
            string propertyName,
            Expression<Func<T, int>> property
        ) : this(new ModifierCategoryModifier(categoryId), propertyName, property) { }

        public SinglePropertyIntModifications(
            CaravanAttributeType caravanAttributeType,
            string propertyName,
            Expression<Func<T, int>> property
        ) : this(new CaravanAttributeModifier(caravanAttributeType), propertyName, property) { }

        /// <summary>
        /// Handlers added to OnChanged after construction still get store changes, since the lambda
        /// reads the event at each raise.
        /// </summary>
        private SinglePropertyIntModifications(
            IModifierId modifier,
            string propertyName,
            Expression<Func<T, int>> property
            )
        {
            _propertyName = propertyName;
            _property = property;

            _modifications = new(modifier);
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
        /// Calculate passes the property name and the int base value to the store and returns the
        /// result as it is.
        /// </summary>
        public int Calculate(int baseValue) => _modifications.Calculate(_propertyName, baseValue);

        /// <summary>
        /// Null goes as the fourth store argument for an unscoped add; the long overload supplies
        /// restriction arrays instead.
        /// </summary>
        public void Add(object id, Func<int> valueFunc) => _modifications.Add(id, _property, valueFunc, null);
        public void AddJourney(object id, Func<int> valueFunc, int journeyId) => _modifications.AddJourney(id, _property, valueFunc, journeyId);
        public void AddQuadrant(object id, Func<int> valueFunc, QuadrantId quadrantId) => _modifications.AddQuadrant(id, _property, valueFunc, quadrantId);
        /// <summary>
        /// AddWaterLevel is declared on ISinglePropertyIntModifications, unlike on the float
        /// interface.
        /// </summary>
        public void AddWaterLevel(object id, Func<int> valueFunc, WaterLevel waterLevel) => _modifications.AddWaterLevel(id, _property, valueFunc, waterLevel);
        public void AddFaction(object id, Func<int> valueFunc, FactionType factionType) => _modifications.AddFaction(id, _property, valueFunc, factionType);
        public void AddEmployment(object id, Func<int> valueFunc, AgentEmploymentType employmentType) => _modifications.AddEmployment(id, _property, valueFunc, employmentType);

        /// <summary>
        /// Multi-restriction add. An int argument is fixed at -1, and the water-level and
        /// employment lists are empty, so only agents, philosophies, buildings, quadrants and
        /// factions can be restricted here.
        /// </summary>
        public void Add(
            object id, 
            Func<int> valueFunc, 
            int[] agentIds, 
            PhilosophyType[] philosophicalGroups, 
            BuildingType[] assignedBuildings,
            QuadrantId[] quadrantIdRestrictions,
            FactionType[] factionRestrictions,
            object ignoreIfActive = null)
        {
            // Argument order matters: the store receives agent ids, philosophies, buildings, -1,
            // quadrants, water levels, factions, employment types, then ignoreIfActive.
            _modifications.Add(
                id, 
                _property, 
                valueFunc, 
                agentIds,
                philosophicalGroups, 
                assignedBuildings, 
                -1,
                quadrantIdRestrictions,
                Array.Empty<WaterLevel>(),
                factionRestrictions,
                Array.Empty<AgentEmploymentType>(),
                ignoreIfActive);
        }
    }
}
