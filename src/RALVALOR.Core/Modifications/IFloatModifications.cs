/*
 * Float modifications keyed by a property of T. Each Add names the property with an expression and
 * supplies a value function, optionally restricted by agent ids, philosophy types, assigned
 * building types or a quadrant. Calculate takes the property as a string name together with a base
 * value.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Modifications
{
    public interface IFloatModifications<T> : IModifications
    {
        float Calculate(string propertyName, float baseValue);
        /// <summary>
        /// valueFunc is a Func&lt;float&gt; rather than a number, so the amount comes from invoking
        /// the delegate, not from a value stored when Add is called.
        /// </summary>
        void Add(object id, Expression<Func<T, float>> property, Func<float> valueFunc);
        /// <summary>
        /// The full overload: all four restriction arrays are positional, and ignoreIfActive
        /// defaults to null.
        /// </summary>
        void Add(object id, Expression<Func<T, float>> property, Func<float> valueFunc, int[] agentIdRestrictions, PhilosophyType[] philosophyTypes, BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantIdRestrictions, object ignoreIfActive = null);
        void AddAgent(object id, Expression<Func<T, float>> property, Func<float> valueFunc, params int[] agentIdRestrictions);
        void AddPhilosophical(object id, Expression<Func<T, float>> property, Func<float> valueFunc,
            params PhilosophyType[] philosophyTypes);
        void AddAssignedBuilding(object id, Expression<Func<T, float>> property, Func<float> valueFunc,
            params BuildingType[] assignedBuildingRestrictions);
        void AddQuadrant(object id, Expression<Func<T, float>> property, Func<float> valueFunc, QuadrantId quadrantId);
    }
}
