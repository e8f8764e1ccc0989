/*
 * Plague stage that stores the ratio of alive agents to infect, which PlagueDisasterService
 * multiplies by the alive count and rounds up. It can be the last stage and can point to a
 * following infect stage through Next, a property that is not serialized.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Audio.Fabric;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Plague.Stages
{
    [Serializable, SRName("Infect Tribe")]
    public class InfectTribeDisasterStageDefinition : DisasterStageDefinition,
        IDisasterStageDefinitionReferencingNext<InfectTribeDisasterStageDefinition>
    {
        [SerializeField] private float ratioToInfect;

        public InfectTribeDisasterStageDefinition(int stage, int duration, float ratioToInfect) : base(stage, duration)
        {
            this.ratioToInfect = ratioToInfect;
        }

        public float RatioToInfect => ratioToInfect;
        public override DisasterType Type => DisasterType.Plague;

        public override FabricEventName SfxEventName => FabricEventName.SFX_InfectTribeStage;
        public bool CanBeLast => true;
        public InfectTribeDisasterStageDefinition Next { get; set; }
    }
}
