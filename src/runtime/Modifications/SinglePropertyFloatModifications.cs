/*
 * Typed wrapper that binds one float property of T to an inner Modifications<T> store and a
 * modifier id used for display. Each public constructor builds a specific IModifierId from its
 * arguments and hands it to the private constructor, which creates the store and relays its change
 * event. Reads, removals and Calculate pass straight through, while the Add methods supply the
 * stored property expression, so callers give only an id, a value function and any scope.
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
    public class SinglePropertyFloatModifications<T> : ISinglePropertyFloatModifications
    {
        /// <summary>
        /// Name handed to the store on every Calculate; only Calculate reads it.
        /// </summary>
        private readonly string _propertyName;
        /// <summary>
        /// Expression for the target property, passed to the store by every Add overload; Calculate
        /// never uses it, and nothing here checks that it names the same property as _propertyName.
        /// </summary>
        private readonly Expression<Func<T, float>> _property;
        /// <summary>
        /// Single store owning every modification added through this wrapper; created once in the
        /// private constructor.
        /// </summary>
        private readonly Modifications<T> _modifications;
        /// <summary>
        /// Raised whenever the inner store raises OnChanged, through the relay set up in the
        /// private constructor.
        /// </summary>
        public event ModificationChangedHandler OnChanged;

        /// <summary>
        /// Each public constructor differs only in which modifier id it builds. Overloads are told
        /// apart by the argument types before propertyName; for example, (ModifierCategoryId,
        /// BuildingType, ...) selects BuildingModifier.
        /// </summary>
        public SinglePropertyFloatModifications(
            ModifierCategoryId categoryId,
            BuildingType buildingType,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new BuildingModifier(categoryId, buildingType), propertyName, property) { }

        public SinglePropertyFloatModifications(
            ModifierCategoryId categoryId,
            PhilosophyType philosophyType,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new PhilosophyTypeModifier(categoryId, philosophyType), propertyName, property) { }

        public SinglePropertyFloatModifications(
            ModifierCategoryId categoryId,
            MedicineType medicineType,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new MedicineTypeModifier(categoryId, medicineType), propertyName, property) { }

        public SinglePropertyFloatModifications(
            ModifierCategoryId categoryId,
            BuildingCategory buildingCategory,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new BuildingCategoryModifier(categoryId, buildingCategory), propertyName, property) { }

        public SinglePropertyFloatModifications(
            ModifierCategoryId categoryId,
            NeedType needType,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new NeedModifier(categoryId, needType), propertyName, property) { }

        /// <summary>
        /// With only a category id, the modifier text is the category name alone.
        /// </summary>
        public SinglePropertyFloatModifications(
            ModifierCategoryId categoryId,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new ModifierCategoryModifier(categoryId), propertyName, property) { }

        public SinglePropertyFloatModifications(
            TribeAttributeType tribeAttributeType,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new TribeAttributeModifier(tribeAttributeType), propertyName, property) { }

        public SinglePropertyFloatModifications(
            AgentAttributeType agentAttributeType,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new AgentAttributeModifier(agentAttributeType), propertyName, property) { }

        /// <summary>
        /// Here CaravanAttributeType is stored as the modifier's category and CaravanType as its
        /// type, so the text reads caravan type first.
        /// </summary>
        public SinglePropertyFloatModifications(
            CaravanAttributeType categoryId,
            CaravanType caravanType,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new CaravanModifier(categoryId, caravanType), propertyName, property) { }

        public SinglePropertyFloatModifications(
            AnimalAttributeModifierId animalAttributeModifierId,
            string propertyName,
            Expression<Func<T, float>> property
        ) : this(new AnimalAttributeModifier(animalAttributeModifierId), propertyName, property) { }

        /// <summary>
        /// Shared end point of all constructors. Because the event field is read at each raise,
        /// handlers attached to this wrapper's OnChanged later still receive store changes through
        /// the lambda relay.
        /// </summary>
        private SinglePropertyFloatModifications(
            IModifierId categoryId,
            string propertyName,
            Expression<Func<T, float>> property
            )
        {
            _propertyName = propertyName;
            _property = property;

            _modifications = new(categoryId);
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
        /// The base value goes to the store together with the property name, not the expression.
        /// </summary>
        public float Calculate(float baseValue) => _modifications.Calculate(_propertyName, baseValue);

        /// <summary>
        /// Unscoped add: the fourth argument of the store's Add is null here, while the long
        /// overload below passes explicit restriction arrays.
        /// </summary>
        public void Add(object id, Func<float> valueFunc) => _modifications.Add(id, _property, valueFunc, null);
        public void AddJourney(object id, Func<float> valueFunc, int journeyId) => _modifications.AddJourney(id, _property, valueFunc, journeyId);
        public void AddQuadrant(object id, Func<float> valueFunc, QuadrantId quadrantId) => _modifications.AddQuadrant(id, _property, valueFunc, quadrantId);
        /// <summary>
        /// Not part of ISinglePropertyFloatModifications, so it is only reachable through this
        /// concrete type.
        /// </summary>
        public void AddWaterLevel(object id, Func<float> valueFunc, WaterLevel waterLevel) => _modifications.AddWaterLevel(id, _property, valueFunc, waterLevel);
        public void AddFaction(object id, Func<float> valueFunc, FactionType factionType) => _modifications.AddFaction(id, _property, valueFunc, factionType);
        public void AddEmployment(object id, Func<float> valueFunc, AgentEmploymentType employmentType) => _modifications.AddEmployment(id, _property, valueFunc, employmentType);

        /// <summary>
        /// Broad add with several restriction lists at once. An int argument is fixed at -1, and
        /// water levels and employment types are always empty, so those scopes cannot be set
        /// through this overload.
        /// </summary>
        public void Add(
            object id, 
            Func<float> valueFunc, 
            int[] agentIdRestrictions, 
            PhilosophyType[] philosophicalGroupRestrictions, 
            BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantRestrictions,
            FactionType[] factionRestrictions,
            object ignoreIfActive = null)
        {
            // ignoreIfActive defaults to null and is passed through last, unchanged.
            _modifications.Add(
                id, 
                _property, 
                valueFunc, 
                agentIdRestrictions,
                philosophicalGroupRestrictions, 
                assignedBuildingRestrictions, 
                -1,
                quadrantRestrictions,
                Array.Empty<WaterLevel>(),
                factionRestrictions,
                Array.Empty<AgentEmploymentType>(),
                ignoreIfActive);
        }
    }
}
