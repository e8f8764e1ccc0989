/*
 * Defines the serialized data for disasters. A DisasterDefinitions object holds a schedule of
 * polymorphic entries, and each entry has a start tick, an end tick and a disaster type.
 * DisasterStageDefinition is the shared base for the stages that a staged disaster runs through.
 * Entry subclasses supply Type, and stage subclasses supply Type and a sound event name.
 */
using System;
using System.Collections.Generic;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Disasters.Definitions.Cataclysm;
using RALVALOR.Core.Models.Disasters.Definitions.Eclipse;
using RALVALOR.Core.Models.Disasters.Definitions.Flood;
using RALVALOR.Core.Models.Disasters.Definitions.Locust;
using RALVALOR.Core.Models.Disasters.Definitions.Plague;
using RALVALOR.Core.Models.Disasters.Definitions.SecondEclipse;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions
{
    [Serializable]
    public class DisasterDefinitions
    {
        /// <summary>
        /// SerializeReference keeps each element's concrete subclass when the list is serialized,
        /// and the SR attribute names the six entry types that can be chosen for the list.
        /// </summary>
        [SR(typeof(EclipseDisasterScheduleEntry), typeof(FloodDisasterScheduleEntry), typeof(LocustDisasterScheduleEntry),
            typeof(CataclysmDisasterScheduleEntry), typeof(SecondEclipseDisasterScheduleEntry),
            typeof(PlagueDisasterScheduleEntry)), SerializeReference]
        private List<DisasterScheduleEntry> schedule;

        /// <summary>
        /// Leaves schedule null unless serialization fills it.
        /// </summary>
        public DisasterDefinitions()
        {
        }

        public DisasterDefinitions(List<DisasterScheduleEntry> schedule)
        {
            this.schedule = schedule;
        }
        
        /// <summary>
        /// Returns the backing list itself, so any edit made through this property changes the
        /// definition.
        /// </summary>
        public IList<DisasterScheduleEntry> Schedule => schedule;
    }

    [Serializable]
    public abstract class DisasterScheduleEntry
    {
        [SerializeField] private int startAtTick;
        [SerializeField] private int endAtTick;

        protected DisasterScheduleEntry(int startAtTick, int endAtTick)
        {
            this.startAtTick = startAtTick;
            this.endAtTick = endAtTick;
        }

        protected DisasterScheduleEntry()
        {
        }

        public int StartAtTick => startAtTick;
        public int EndAtTick => endAtTick;

        public abstract DisasterType Type { get; }
    }

    [Serializable]
    public abstract class DisasterStageDefinition : IDisasterStageDefinition
    {
        [SerializeField] private int stage;
        [SerializeField] private int duration;

        /// <summary>
        /// There is no parameterless constructor, so every subclass passes a stage number and a
        /// duration, even when both are zero.
        /// </summary>
        protected DisasterStageDefinition(int stage, int duration)
        {
            this.stage = stage;
            this.duration = duration;
        }

        public int Stage => stage;
        public int Duration => duration;
        public abstract DisasterType Type { get; }
        public abstract FabricEventName SfxEventName { get; }
    }
}
