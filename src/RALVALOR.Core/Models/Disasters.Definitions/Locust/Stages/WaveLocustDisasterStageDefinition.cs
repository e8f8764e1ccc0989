/*
 * Locust wave stage whose strength and weather intensity grow linearly with the hive count. The
 * food loss is baseStrength plus strengthPerLocustHive for each hive, and the intensity by default
 * is 2 plus 0.2 for each hive.
 */
using System;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Audio.Fabric;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Locust.Stages
{
    [Serializable, SRName("Wave")]
    public class WaveLocustDisasterStageDefinition : DisasterStageDefinition, ILocustWeatherIntensityProvider
    {
        [SerializeField] private float baseStrength;
        [SerializeField] private float strengthPerLocustHive;
        [SerializeField] private float locustWeatherIntensity = 2;
        [SerializeField] private float weatherIntensityPerLocustHive = 0.2f;

        public WaveLocustDisasterStageDefinition(int stage, int duration, float baseStrength,
            float strengthPerLocustHive) : base(stage, duration)
        {
            this.baseStrength = baseStrength;
            this.strengthPerLocustHive = strengthPerLocustHive;
        }

        public float CalculateFoodLossFraction(int hiveCount) => baseStrength + hiveCount * strengthPerLocustHive;

        /// <summary>
        /// For example, 4 hives with the defaults give 2 + 4 × 0.2 = 2.8.
        /// </summary>
        public float CalculateWeatherIntensity(int hiveCount) =>
            locustWeatherIntensity + hiveCount * weatherIntensityPerLocustHive;

        public override DisasterType Type => DisasterType.Locust;
        public override FabricEventName SfxEventName => FabricEventName.SFX_LocustWaveStage;
    }
}
