/*
 * Queries world objects of a subtype T of TT on behalf of subject TS: list them, test IsOn or
 * IsInSight, act on matches, or take the next Movement toward one. WithRestriction returns a view
 * of the same shape that is restricted to a set of positions.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Environments
{
    /// <summary>
    /// With in TT and out TS, an environment over IBuilding can serve where one over a building
    /// subtype is expected, and an environment for a derived subject can be widened to a base
    /// subject type.
    /// </summary>
    public interface ITypeEnvironment<in TT, out TS> where TS : ISubject
    {
        TS Subject { get; }
        IEnumerable<T> All<T>() where T : TT;
        bool IsOn<T>() where T : TT;
        bool IsOn<T>(Func<T, bool> condition) where T : TT;
        bool IsInSight<T>() where T : TT;
        bool IsInSight<T>(Func<T, bool> condition) where T : TT;

        void DoOn<T>(Action<T> action) where T : TT;

        void DoOn<T>(Func<T, bool> condition, Action<T> action) where T : TT;

        Movement? NextTowards<T>() where T : TT;
        Movement? NextTowards<T>(Func<T, bool> condition) where T : TT;
        Movement? NextTowards<T>(Func<T, bool> condition, Func<Position, int> distanceFunc) where T : TT;
        Movement? NextTowardsClosestUnexploredFrom<T>() where T : TT;
        Movement? NextTowardsClosestHiddenFrom<T>() where T : TT;
        ITypeEnvironment<TT, TS> WithRestriction(IPositionRestriction restriction);
    }
}
