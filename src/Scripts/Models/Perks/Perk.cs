/*
 * Represents one perk instance: it ties a definition to a modifier set, an activation tick and
 * five restriction sets, and asks the definition to apply or remove its modifications. Elapsed
 * time is the tick returned by the supplied callback minus the activation tick. That value drives
 * the remaining time and activity of timed and decaying definitions. On each tick it raises
 * OnChanged, but only when the definition changes every tick. ToDto takes a snapshot of the id,
 * type, activation tick and restrictions for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Perks
{
    public class Perk : IPerk, ITickable
    {
        private readonly Modifiers _modifiers;
        /// <summary>
        /// Called each time elapsed time is needed, so results follow the clock at the moment of
        /// the query rather than at construction.
        /// </summary>
        private readonly Func<int> _currentTick;
        private readonly int _activatedAtTick;

        public IEnumerable<IModifications> Modifications => Definition.GetModifications(_modifiers);

        public event PerkChangedHandler OnChanged;
        public IPerkDefinition Definition { get; }

        /// <summary>
        /// A call with no restriction arguments binds here, because C# prefers an exact match over
        /// a params overload in its expanded form. Each overload below fills one restriction kind
        /// and leaves the other four empty.
        /// </summary>
        public Perk(int id, Modifiers modifiers, Func<int> currentTick, int activatedAtTick, IPerkDefinition definition) : this(id, modifiers, currentTick, activatedAtTick, definition, new int[0], new PhilosophyType[0], new BuildingType[0], new QuadrantId[0], new FactionType[0]) { }

        public Perk(int id, Modifiers modifiers, Func<int> currentTick, int activatedAtTick, IPerkDefinition definition, params int[] agentIdRestrictions) : this(id, modifiers, currentTick, activatedAtTick, definition, agentIdRestrictions, new PhilosophyType[0], new BuildingType[0], new QuadrantId[0], new FactionType[0]) { }

        public Perk(int id, Modifiers modifiers, Func<int> currentTick, int activatedAtTick, IPerkDefinition definition,
            params PhilosophyType[] philosophicalGroupRestrictions) : this(id, modifiers, currentTick, activatedAtTick, definition, new int[0], philosophicalGroupRestrictions, new BuildingType[0], new QuadrantId[0], new FactionType[0])
        { }

        public Perk(int id, Modifiers modifiers, Func<int> currentTick, int activatedAtTick, IPerkDefinition definition,
            params BuildingType[] assignedBuildingRestrictions) : this(id, modifiers, currentTick, activatedAtTick, definition, new int[0], new PhilosophyType[0], assignedBuildingRestrictions, new QuadrantId[0], new FactionType[0])
        { }

        public Perk(int id, Modifiers modifiers, Func<int> currentTick, int activatedAtTick, IPerkDefinition definition,
            params QuadrantId[] quadrantIdRestrictions) : this(id, modifiers, currentTick, activatedAtTick, definition, new int[0], new PhilosophyType[0], new BuildingType[0], quadrantIdRestrictions, new FactionType[0])
        { }

        public Perk(int id, Modifiers modifiers, Func<int> currentTick, int activatedAtTick, IPerkDefinition definition,
            params FactionType[] factionRestrictions) : this(id, modifiers, currentTick, activatedAtTick, definition, new int[0], new PhilosophyType[0], new BuildingType[0], new QuadrantId[0], factionRestrictions)
        { }

        /// <summary>
        /// Each array is copied into a HashSet, so duplicate entries collapse and later changes to
        /// the caller's arrays have no effect. A null array throws.
        /// </summary>
        public Perk(int id, Modifiers modifiers, Func<int> currentTick, int activatedAtTick, IPerkDefinition definition,
            int[] agentIdRestrictions, PhilosophyType[] philosophicalGroupRestrictions,
            BuildingType[] assignedBuildingRestrictions, QuadrantId[] quadrantIdRestrictions,
            FactionType[] factionRestrictions)
        {
            Id = id;
            _modifiers = modifiers;
            _currentTick = currentTick;
            _activatedAtTick = activatedAtTick;
            AgentIdRestrictions = new HashSet<int>(agentIdRestrictions);
            PhilosophicalGroupRestrictions = new HashSet<PhilosophyType>(philosophicalGroupRestrictions);
            AssignedBuildingRestrictions = new HashSet<BuildingType>(assignedBuildingRestrictions);
            QuadrantIdRestrictions = new HashSet<QuadrantId>(quadrantIdRestrictions);
            FactionRestrictions = new HashSet<FactionType>(factionRestrictions);
            Definition = definition;
        }

        public int Id { get; }

        public void ApplyModification()
        {
            // Elapsed time is passed as a callback, so the definition reads the current value
            // whenever it evaluates rather than the value at apply time. Apply and Remove build
            // the PerkId the same way from Id and Type.
            Definition.Apply(new PerkId(Id, Definition.Type), _modifiers, () => TimeAlreadyActive,
                AgentIdRestrictions.ToArray(), PhilosophicalGroupRestrictions.ToArray(),
                AssignedBuildingRestrictions.ToArray(), QuadrantIdRestrictions.ToArray(), FactionRestrictions.ToArray());
        }

        public void RemoveModification()
        {
            Definition.Remove(new PerkId(Id, Definition.Type), _modifiers);
        }

        public ISet<int> AgentIdRestrictions { get; }

        public ISet<PhilosophyType> PhilosophicalGroupRestrictions { get; }

        public ISet<BuildingType> AssignedBuildingRestrictions { get; }
        public ISet<QuadrantId> QuadrantIdRestrictions { get; }
        public ISet<FactionType> FactionRestrictions { get; }

        /// <summary>
        /// Example: at current tick 130, a perk activated at tick 100 gives 30.
        /// </summary>
        private int TimeAlreadyActive => _currentTick() - _activatedAtTick;

        /// <summary>
        /// If a definition is both timeable and decayable, the timeable branch decides the
        /// remaining time.
        /// </summary>
        public Optional<int> ActiveTimeLeft => Definition switch
        {
            ITimeablePerkDefinition timeablePerk => timeablePerk.ActiveTimeLeft(TimeAlreadyActive),
            IDecayablePerkDefinition decayablePerk => decayablePerk.ActiveTimeLeft(TimeAlreadyActive),
            _ => Optional.Empty<int>()
        };

        /// <summary>
        /// A definition of both kinds is active only when both checks pass: a decayable one that is
        /// still active falls through to the timeable check.
        /// </summary>
        public bool IsActive => Definition switch
        {
            IDecayablePerkDefinition decayablePerk when !decayablePerk.IsActive(TimeAlreadyActive) => false,
            ITimeablePerkDefinition timeablePerk when !timeablePerk.IsActive(TimeAlreadyActive) => false,
            _ => true
        };

        public void Tick(Tick tick)
        {
            if (Definition.ChangesEachTick)
            {
                OnChanged?.Invoke(this);
            }
        }


        public PerkDto ToDto()
        {
            // Agent ids go in as an array; the other sets are copied into lists by the PerkDto
            // constructor.
            return new PerkDto(Id, Definition.Type, _activatedAtTick,
                AgentIdRestrictions.ToArray(), PhilosophicalGroupRestrictions,
                AssignedBuildingRestrictions, QuadrantIdRestrictions, FactionRestrictions);
        }
    }
}
