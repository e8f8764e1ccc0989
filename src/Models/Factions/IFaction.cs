/*
 * A disposable faction of agents with a type, a cluster, a status and a float strength. Agents can
 * be added, optionally skipping preconditions, and removed; changes to size, strength and status
 * have nullable events; conflicts with other faction types are registered and unregistered by
 * type.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Factions
{
    public delegate void SizeChangedHandler(int size);
    public delegate void StrengthChangedHandler(float strength);
    public delegate void StatusChangedHandler(FactionStatus status);
    
    public enum FactionType
    {
        GreenFaith,
        YellowFaith,
        Protection,
        Freedom,Improvement,
        Control
    }

    public enum FactionClusterType
    {
        Spiritual,
        Philosophical
    }
    
    /// <summary>
    /// Values start at 1, so default(FactionStatus) is 0 and matches none of the three.
    /// </summary>
    public enum FactionStatus
    {
        Inactive = 1, Active = 2, Disabled = 3
    }

    public interface IFaction : IDisposable
    {
        event SizeChangedHandler? OnSizeChanged;
        event StrengthChangedHandler? OnStrengthChanged;
        event StatusChangedHandler? OnStatusChanged;

        /// <summary>
        /// Read-only and separate from both the settable Status and Disable().
        /// </summary>
        bool Enabled { get; }
        FactionType Type { get; }
        FactionStatus Status { get; set; }
        FactionClusterType Cluster { get; }
        int Size { get; }
        void Add(Agent agent, bool skipPreconditions = false);
        void Remove(Agent agent);
        float Strength { get; }
        void Disable();
        FactionDto ToDto();
        IEnumerable<Agent> Members { get; }
        IList<FactionType> FactionsInConflict { get; }
        void RegisterConflictWith(FactionType factionType);
        void UnregisterConflict(FactionType factionType);
    }
}
