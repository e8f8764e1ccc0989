/*
 * Gives int-valued properties a typed front over a generic Modifications<T>, to which every query,
 * removal, clear, change notice and calculation is passed unchanged. The public constructor turns
 * a tribe attribute type into the modifier id of the single inner collection. That collection's
 * change event is raised again as this object's OnChanged, so callers can subscribe here alone.
 * The Add overloads differ only in which kind of restriction they hand to the inner collection.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Modifications.Modifiers;

namespace RALVALOR.Core.Modifications
{
    public class IntModifications<T> : IIntModifications<T>, IModifications
    {
        private readonly Modifications<T> _modifications;

        /// <summary>
        /// Chains to the private constructor by wrapping the attribute type in a
        /// TribeAttributeModifier, which becomes the id shared by every modification added here.
        /// </summary>
        public IntModifications(TribeAttributeType tribeAttributeType) : this(new TribeAttributeModifier(tribeAttributeType))
        {
        }

        private IntModifications(IModifierId modifierId)
        {
            _modifications = new Modifications<T>(modifierId);
            // The lambda reads OnChanged when the inner event fires, not when it is built, so
            // handlers subscribed after construction are still called; with no subscribers nothing
            // happens.
            _modifications.OnChanged += () => OnChanged?.Invoke();
        }

        public event ModificationChangedHandler OnChanged;

        public IEnumerable<Modification> FindAll(bool mustHaveEffect = true)
        {
            return _modifications.FindAll(mustHaveEffect);
        }

        public IEnumerable<Modification> FindAllWithoutRestrictions()
        {
            return _modifications.FindAllWithoutRestrictions();
        }

        public IEnumerable<Modification> FindAllById(object id, bool mustHaveEffect = true)
        {
            return _modifications.FindAllById(id, mustHaveEffect);
        }

        public IEnumerable<Modification> FindAllMatching(ModificationsContext context)
        {
            return _modifications.FindAllMatching(context);
        }

        public void Remove(object id)
        {
            _modifications.Remove(id);
        }

        public void Clear()
        {
            _modifications.Clear();
        }

        public void NotifyChange()
        {
            _modifications.NotifyChange();
        }

        public int Calculate(string propertyName, int baseValue)
        {
            return _modifications.Calculate(propertyName, baseValue);
        }

        /// <summary>
        /// Passes -1 as the journey id, which Modification treats as no journey restriction because
        /// it only tests journey ids of zero or more. It also passes empty quadrant, water, faction
        /// and employment arrays, so only the agent, philosophy and building restrictions given
        /// here can limit where the value applies.
        /// </summary>
        public void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, int[] agentIdRestrictions,
            PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, object ignoreIfActive = null)
        {
            _modifications.Add(id, property, valueFunc, agentIdRestrictions, philosophicalGroupRestrictions, assignedBuildingRestrictions, -1, new QuadrantId[] { }, new WaterLevel[] { },
                new FactionType[] { }, new AgentEmploymentType[] { }, ignoreIfActive);
        }

        /// <summary>
        /// Each params overload fixes one restriction kind by the element type of its trailing
        /// arguments; this one records agent ids through AddAgent.
        /// </summary>
        public void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, params int[] agentIdRestrictions)
        {
            _modifications.AddAgent(id, property, valueFunc, agentIdRestrictions);
        }

        public void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, params PhilosophyType[] philosophicalGroupRestrictions)
        {
            _modifications.AddPhilosophical(id, property, valueFunc, philosophicalGroupRestrictions);
        }

        public void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, params BuildingType[] assignedBuildingRestrictions)
        {
            _modifications.AddAssignedBuilding(id, property, valueFunc, assignedBuildingRestrictions);
        }

        /// <summary>
        /// Adds a modification with no restriction arrays; ignoreIfActive is forwarded unchanged.
        /// </summary>
        public void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, object ignoreIfActive = null)
        {
            _modifications.Add(id, property, valueFunc, ignoreIfActive);
        }
    }
}
