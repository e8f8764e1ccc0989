/*
 * Integer modifications keyed by a property of T, in the same shape as the float form. Calculate
 * takes a property name and a base value. The Add overloads register an id, a property expression
 * and a value function, optionally restricted by agent ids, philosophical groups or assigned
 * building types.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions.Philosophical;

namespace RALVALOR.Core.Modifications
{
    public interface IIntModifications<T> : IModifications
    {
        int Calculate(string propertyName, int baseValue);
        void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, object ignoreIfActive = null);
        void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions, BuildingType[] assignedBuildingRestrictions, object ignoreIfActive = null);
        /// <summary>
        /// The three params overloads differ only in array element type, so the argument types
        /// choose the restriction kind; for example, passing BuildingType values selects the
        /// assigned-building overload.
        /// </summary>
        void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, params int[] agentIdRestrictions);
        void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, params PhilosophyType[] philosophicalGroupRestrictions);
        void Add(object id, Expression<Func<T, int>> property, Func<int> valueFunc, params BuildingType[] assignedBuildingRestrictions);
    }
}
