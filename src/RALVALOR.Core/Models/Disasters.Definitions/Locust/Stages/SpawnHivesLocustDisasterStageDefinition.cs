/*
 * Locust stage that spawns a set number of hives and sets a fixed weather intensity. The hives are
 * split across quadrants in proportion to each quadrant's exploration count, and the fractional
 * shares are rounded by largest remainder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SerializeReferenceEditor.Scripts;
using RALVALOR.Core.Audio.Fabric;
using RALVALOR.Core.Models.Quadrants;
using UnityEngine;

namespace RALVALOR.Core.Models.Disasters.Definitions.Locust.Stages
{
    [Serializable, SRName("Spawn Hives")]
    public class SpawnHivesLocustDisasterStageDefinition : DisasterStageDefinition, ILocustWeatherIntensityProvider,
        IDisasterStageDefinitionReferencingNext<WaveLocustDisasterStageDefinition>
    {
        /// <summary>
        /// Range limits the inspector value to 1 through 50.
        /// </summary>
        [SerializeField, Range(1, 50)] private int numberOfHives;
        [SerializeField] private float locustWeatherIntensity = 1;

        public SpawnHivesLocustDisasterStageDefinition(int stage, int duration, int numberOfHives) : base(stage,
            duration)
        {
            this.numberOfHives = numberOfHives;
        }

        public IEnumerable<Tuple<QuadrantId, int>> CalculateHiveSpawns(
            IDictionary<QuadrantId, int> quadrantExploration)
        {
            // For example, 10 hives over exploration A 3, B 3 and C 1 give a total of 7 and shares
            // of 4.29, 4.29 and 1.43. The floors 4, 4 and 1 leave 1 hive to allocate, and C has
            // the largest fractional part, .43, so the result is 4, 4 and 2.
            var total = quadrantExploration.Values.Sum();
            var quadrantsWithDecimalSpawns = quadrantExploration.ToDictionary(pair => pair.Key,
                pair => (float) numberOfHives * pair.Value / total);
            var spawnsToAllocate = numberOfHives - quadrantsWithDecimalSpawns.Values.Select(Mathf.FloorToInt).Sum();
            var calculationResult = new List<Tuple<QuadrantId, int>>();
            // Quadrants are visited by descending fractional part, so the leftover hives go one
            // each to the largest remainders. OrderByDescending is stable, so ties keep the
            // dictionary's enumeration order.
            foreach (var (quadrantId, spawns) in quadrantsWithDecimalSpawns.OrderByDescending(pair => pair.Value % 1))
            {
                var quantizedSpawns = Mathf.FloorToInt(spawns);
                if (spawnsToAllocate > 0)
                {
                    spawnsToAllocate--;
                    quantizedSpawns++;
                }


                calculationResult.Add(new Tuple<QuadrantId, int>(quadrantId, quantizedSpawns));
            }

            return calculationResult;
        }

        public float CalculateWeatherIntensity(int hiveCount) => locustWeatherIntensity;

        public int NumberOfHives => numberOfHives;
        public override DisasterType Type => DisasterType.Locust;
        public override FabricEventName SfxEventName => FabricEventName.SFX_LocustSpawnStage;

        public WaveLocustDisasterStageDefinition Next { get; set; }
        public bool CanBeLast => false;
    }
}
