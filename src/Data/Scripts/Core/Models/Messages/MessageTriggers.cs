/*
 * Records the conditions under which a message should fire, for a caller to test game events
 * against. Single-event triggers are stored as delegates that default to returning false and are
 * replaced wholesale by each On… call, so only the most recent configuration of that trigger
 * counts. Multi-value triggers are kept in sets or lists that each On… call adds to, so several
 * ticks, acts, disasters or conflict steps can be registered together. Sets ignore repeated
 * values, while lists keep duplicates in insertion order.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Light;
using RALVALOR.Core.Models.NightHorn;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades;

namespace RALVALOR.Core.Models.Messages
{
    public class MessageTriggers : IMessageTriggers
    {
        /// <summary>
        /// The false default means a message that never configures this trigger never matches an
        /// agent disappearing.
        /// </summary>
        public Func<Agent, DisappearingReason, bool> AgentDisappears { get; private set; } =
            (_, _) => false;

        public Predicate<ISet<Agent>> RitualConcluded { get; private set; } = _ => false;
        
        public Predicate<SpiritualUpgradeTreeType> SpiritualUpgradeUnlockable { get; private set; } = _ => false;
        
        public Func<NightHornStatus, NightHornMode, bool> NightHornToggled { get; private set; } =
            (_, _) => false;

        /// <summary>
        /// Because this is a HashSet, registering the same tick count twice stores it once.
        /// </summary>
        public ISet<int> Ticks { get; } = new HashSet<int>();
        
        public ISet<TimeOfDay> TimeOfDays { get; } =  new HashSet<TimeOfDay>();
        public ISet<ActId> Acts { get; } = new HashSet<ActId>();
        
        /// <summary>
        /// Stays at -1 until OnTheFireLightEmittingRadiusChanged assigns a radius.
        /// </summary>
        public int TheFireLightEmittingRadius { get; private set; } = -1;
        
        /// <summary>
        /// Each entry pairs a disaster type with a days-in-advance count; the same type can appear
        /// several times with different counts.
        /// </summary>
        public IList<Tuple<DisasterType, int>> Disasters { get; } = new List<Tuple<DisasterType, int>>();

        public IList<DisasterType> DisasterEnds { get; } = new List<DisasterType>();

        /// <summary>
        /// One predicate is added per OnDisasterStage call, so several stages can be watched at
        /// once.
        /// </summary>
        public IList<Predicate<IDisasterStage>> DisasterStages { get; } =
            new List<Predicate<IDisasterStage>>();

        public Predicate<QuadrantId> CaravanArrivedAtOutpost { get; private set; } = _ => false;
        
        public Func<BuildingType, int, bool> BuildingPlaced { get; private set; } = (_, _) => false;
        
        public IList<InnerConflictType> InnerConflictOngoing { get; } = new List<InnerConflictType>();
        
        /// <summary>
        /// Both OnInnerConflictStep and OnAnyInnerConflictStep append here; a predicate matches on
        /// conflict type and, for the specific-step form, on the step number too.
        /// </summary>
        public IList<Func<InnerConflictType, int, bool>> InnerConflictSteps { get; } = new List<Func<InnerConflictType, int, bool>>();
        
        public Predicate<QuadrantId> SectorExplored { get; private set; } = _ => false;
        
        public Predicate<QuadrantId> ResourceClusterDiscovered { get; private set; } = _ => false;
        
        public void OnAgentDisappears()
        {
            // Delegates with an always-true predicate, so any agent disappearing for any reason
            // matches.
            OnAgentDisappears((_, _) => true);
        }

        public void OnAgentDisappears(Func<Agent, DisappearingReason, bool> predicate)
        {
            AgentDisappears = predicate;
        }

        public void OnTick(
            int numberOfTicks)
        {
            Ticks.Add(numberOfTicks);
        }
        
        public void OnTheFireLightEmittingRadiusChanged(int radius)
        {
            TheFireLightEmittingRadius = radius;
        }

        public void OnRitualConcluded(Predicate<ISet<Agent>> predicate)
        {
            RitualConcluded = predicate;
        }
        
        public void OnSpiritualUpgradeUnlockable()
        {
            // Unlike the overload below, this accepts every upgrade tree type.
            SpiritualUpgradeUnlockable = _ => true;
        }
        
        public void OnSpiritualUpgradeUnlockable(SpiritualUpgradeTreeType spiritualUpgradeTreeType)
        {
            SpiritualUpgradeUnlockable = type => type == spiritualUpgradeTreeType;
        }

        public void OnNightHornToggled(Func<NightHornStatus, NightHornMode, bool> predicate)
        {
            NightHornToggled = predicate;
        }

        public void OnTimeOfDayChanged(TimeOfDay timeOfDay)
        {
            TimeOfDays.Add(timeOfDay);
        }

        public void OnCurrentActChanged(ActId actId)
        {
            Acts.Add(actId);
        }

        public void OnCaravanArrivedAtOutpost()
        {
            CaravanArrivedAtOutpost = _ => true;
        }

        public void OnCaravanArrivedAtOutpost(QuadrantId quadrantId)
        {
            // Replaces any earlier caravan trigger, including the match-all one set by the
            // parameterless overload.
            CaravanArrivedAtOutpost = type => type == quadrantId;
        }

        public void OnDisaster(DisasterType type, int daysInAdvance)
        {
            Disasters.Add(Tuple.Create(type, daysInAdvance));
        }

        public void OnDisasterEnded(DisasterType type)
        {
            DisasterEnds.Add(type);
        }

        public void OnDisasterStage(DisasterType type, int stage)
        {
            // For example, OnDisasterStage(type, 2) matches only a stage whose Definition has that
            // Type and Stage 2.
            DisasterStages.Add(s => s.Definition.Type == type && s.Definition.Stage == stage);
        }

        public void OnBuildingPlaced(BuildingType buildingType)
        {
            BuildingPlaced = (type, _) => type == buildingType;
        }
        
        public void OnBuildingPlaced(BuildingType buildingType, int nthBuildingOfThisType)
        {
            // For example, with nthBuildingOfThisType 2, the call (type, 2) matches but (type, 1)
            // does not; the single-argument overload ignores the count entirely.
            BuildingPlaced = (type, count) => type == buildingType && nthBuildingOfThisType == count;
        }

        public void OnInnerConflictOngoing(InnerConflictType innerConflictType)
        {
            InnerConflictOngoing.Add(innerConflictType);
        }
        
        public void OnInnerConflictStep(InnerConflictType innerConflictType, int step)
        {
            InnerConflictSteps.Add((type, s) => type == innerConflictType && s == step);
        }
        
        public void OnAnyInnerConflictStep(InnerConflictType innerConflictType)
        {
            // The step argument is ignored, so every step of this conflict type matches.
            InnerConflictSteps.Add((type, _) => type == innerConflictType);
        }
        
        public void OnSectorExplored(QuadrantId quadrantId)
        {
            // Holds a single quadrant; a second call replaces the first rather than adding to it.
            SectorExplored = type => type == quadrantId;
        }
        
        public void OnResourceClusterDiscovered(QuadrantId quadrantId)
        {
            ResourceClusterDiscovered = type => type == quadrantId;
        }
    }
}
