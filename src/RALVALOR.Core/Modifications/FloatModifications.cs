/*
 * Wraps a Modifications<T> store of float property modifiers tied to a tribe or agent attribute.
 * Its typed Add overloads each pick one kind of restriction. Every query, removal, clear and
 * Calculate call goes unchanged to the inner store, and the store's change event is raised again
 * as this object's OnChanged. The public constructors build the modifier id from the attribute
 * type, so an instance always has one.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Modifications
{
    public class FloatModifications<T> : IFloatModifications<T>
    {
        /// <summary>
        /// Owned inner store that holds all modifier state; besides the event, this class keeps
        /// nothing of its own.
        /// </summary>
        private readonly Modifications<T> _modifications;

        public FloatModifications(TribeAttributeType tribeAttributeType) : this(new TribeAttributeModifier(tribeAttributeType))
        {
            
        }
        
        public FloatModifications(AgentAttributeType agentAttributeType) : this(new AgentAttributeModifier(agentAttributeType))
        {
            
        }
        
        private FloatModifications(IModifierId modifierId)
        {
            _modifications = new Modifications<T>(modifierId);
            // The lambda reads OnChanged when the inner event fires, not when it is wired up, so
            // handlers subscribed later are still reached; with no subscribers the
            // null-conditional call does nothing.
            _modifications.OnChanged += () => OnChanged?.Invoke();
        }
        
        public event ModificationChangedHandler OnChanged;

        public IEnumerable<Modification> FindAll(bool mustHaveEffect = true) => _modifications.FindAll(mustHaveEffect);
        public IEnumerable<Modification> FindAllWithoutRestrictions() => _modifications.FindAllWithoutRestrictions();
        public IEnumerable<Modification> FindAllById(object id, bool mustHaveEffect = true) => _modifications.FindAllById(id, mustHaveEffect);

        public IEnumerable<Modification> FindAllMatching(ModificationsContext context) =>
            _modifications.FindAllMatching(context);

        public void Remove(object id) => _modifications.Remove(id);
        public void Clear() => _modifications.Clear();
        public void NotifyChange() => _modifications.NotifyChange();

        /// <summary>
        /// The result comes entirely from the inner store, which gets the property name and base
        /// value as given.
        /// </summary>
        public float Calculate(string propertyName, float baseValue) => _modifications.Calculate(propertyName, baseValue);
        
        public void Add(object id, Expression<Func<T, float>> property, Func<float> valueFunc)
        {
            _modifications.Add(id, property, valueFunc, null);
        }

        public void Add(object id, Expression<Func<T, float>> property, Func<float> valueFunc,
            int[] agentIdRestrictions, PhilosophyType[] philosophyTypes, BuildingType[] assignedBuildingRestrictions,
            QuadrantId[] quadrantIdRestrictions, object ignoreIfActive = null)
        {
            // The journey restriction is fixed at -1, and water level, faction and employment
            // restrictions get empty arrays, so only the agent, philosophy, building and quadrant
            // filters supplied by the caller are set through this overload.
            _modifications.Add(id, property, valueFunc, agentIdRestrictions,
                philosophyTypes, assignedBuildingRestrictions,
                -1, quadrantIdRestrictions, new WaterLevel[0], new FactionType[0], new AgentEmploymentType[0], ignoreIfActive);
        }

        /// <summary>
        /// Because of params, callers can list agent ids inline; calling with none passes an empty
        /// array.
        /// </summary>
        public void AddAgent(object id, Expression<Func<T, float>> property, Func<float> valueFunc,
            params int[] agentIdRestrictions)
        {
            _modifications.AddAgent(id, property, valueFunc, agentIdRestrictions);
        }
        
        public void AddPhilosophical(object id, Expression<Func<T, float>> property, Func<float> valueFunc,
           params PhilosophyType[] philosophyTypes)
        {
            _modifications.AddPhilosophical(id, property, valueFunc, philosophyTypes);
        }
        
        public void AddAssignedBuilding(object id, Expression<Func<T, float>> property, Func<float> valueFunc,
            params BuildingType[] assignedBuildingRestrictions)
        {
            _modifications.AddAssignedBuilding(id, property, valueFunc, assignedBuildingRestrictions);
        }

        public void AddQuadrant(object id, Expression<Func<T, float>> property, Func<float> valueFunc, QuadrantId quadrantId)
        {
            // The single quadrant is wrapped in a one-element array to match the inner store's
            // array parameter.
            _modifications.AddQuadrant(id, property, valueFunc, new[] { quadrantId });
        }
        
        public void AddJourney(object id, Expression<Func<T, float>> property, Func<float> valueFunc, int journeyIdRestriction)
        {
            _modifications.AddJourney(id, property, valueFunc, journeyIdRestriction);
        }
    }
}
