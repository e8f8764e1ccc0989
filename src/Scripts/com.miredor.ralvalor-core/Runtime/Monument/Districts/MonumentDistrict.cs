/*
 * Models one district of the monument. Resources delivered to it add up toward a balancing
 * maximum, and for district types that have constructs, every DeliveredResourcesForConstruct units
 * place one construct. To place a construct, the code draws a shape category from the probability
 * calculator, picks a position within the radius weighted by that category's distance rule, asks
 * the placement calculator for the stacking height, and then picks a fitting shape at random.
 * Placements, progress and deliveries raise events. The district also holds agent registrations
 * and round-trips its state through MonumentDistrictDto.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RALVALOR.Core.Balancings.Monument.Districts;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Monument.Districts.Constructs;
using RALVALOR.Core.Models.Monument.Districts.BuilderRegistration;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Monument.Districts
{
    public class MonumentDistrict : IMonumentDistrict
    {
        /// <summary>
        /// Below this height, shapes are taken by height regardless of category, limited to those
        /// whose height fits the gap up to it. At or above it, the placement calculator picks by
        /// category.
        /// </summary>
        public const int NewLayerCutoffHeight = 3;

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(MonumentDistrict));

        private readonly IMonumentDistrictBalancing _balancing;
        /// <summary>
        /// Placed constructs in order. DeliverResource compares its count with how many the
        /// delivered total calls for.
        /// </summary>
        private readonly IList<MonumentDistrictConstruct> _constructs = new List<MonumentDistrictConstruct>();
        private readonly MonumentDistrictConstructPlacementCalculator _constructPlacementCalculator;
        /// <summary>
        /// Not readonly because FromDto replaces it with a calculator rebuilt from saved state.
        /// </summary>
        private MonumentDistrictConstructProbabilityCalculator _probabilityCalculator;

        public event ConstructPlacedHandler OnConstructPlaced;
        public event ProgressChangedHandler OnProgressChanged;
        public event ResourcesDeliveredHandler OnResourcesDelivered;

        public Position Center { get; }
        public MonumentDistrictType DistrictType { get; }
        public ResourceType ResourceType { get; }
        public float DeliveredResources { get; private set; }
        public IEnumerable<MonumentDistrictConstruct> Constructs => _constructs;
        public IDistrictAgentRegistration AgentRegistration { get; }
        public int Radius { get; }

        /// <summary>
        /// The largest amount DeliverResource accepts without throwing.
        /// </summary>
        public float MaxAvailableResourcesToDeliver => _balancing.MaxResources - DeliveredResources;
        /// <summary>
        /// Progress rounded down to a multiple of ProgressIncrements. Example: 37 of 100 with
        /// increments of 0.25 gives 0.37/0.25 = 1.48, floored to 1, divided by 4 = 0.25.
        /// </summary>
        public float IncrementalProgress => Mathf.Floor(DeliveredResources / _balancing.MaxResources / _balancing.ProgressIncrements) / (1f / _balancing.ProgressIncrements);
        public float Progress => DeliveredResources / _balancing.MaxResources;


        public MonumentDistrict(MonumentDistrictType districtType, Position center,
            IMonumentDistrictBalancing balancing, int radius)
        {
            _balancing = balancing;
            Radius = radius;
            DistrictType = districtType;
            Center = center;
            ResourceType = DistrictType.ToResourceType();
            AgentRegistration = new DistrictAgentRegistration();
            _constructPlacementCalculator =
                new MonumentDistrictConstructPlacementCalculator(_constructs);
            _probabilityCalculator = new MonumentDistrictConstructProbabilityCalculator(_balancing);
        }

        public static MonumentDistrict FromDto(MonumentDistrictDto dto, IMonumentDistrictBalancing balancing,
            Func<int, Agent> agentResolverFunc)
        {
            // Setting DeliveredResources directly creates no constructs and raises no events. The
            // restored probability calculator replaces the one the constructor made.
            var district = new MonumentDistrict(dto.Id, Position.Of(dto.Center), balancing, dto.Radius)
            {
                DeliveredResources = dto.ResourcesDelivered,
                _probabilityCalculator = new MonumentDistrictConstructProbabilityCalculator(dto.ConstructProbabilityCalculator, balancing)
            };
            // Constructs go straight into the list, bypassing AddConstruct, so OnConstructPlaced
            // does not fire for them.
            dto.Constructs.Select(MonumentDistrictConstruct.FromDto).ForEach(construct => district._constructs.Add(construct));
            // When the DTO has no workers array, each builder id is resolved to an agent and
            // registered as a worker instead.
            if (dto.Workers == null)
            {
                dto.Builders.Select(agentResolverFunc).ForEach(worker => district.AgentRegistration.RegisterWorker(worker));
            }
            else
            {
                dto.Workers.ForEach(workerId => district.AgentRegistration.RegisterWorker(agentResolverFunc.Invoke(workerId)));
            }
            // Builder ids are registered as plain ids in both branches.
            dto.Builders.ForEach(builderId => district.AgentRegistration.RegisterBuilder(builderId));

            return district;
        }

        /// <summary>
        /// Throws once the new total passes MaxResources.
        /// </summary>
        public void DeliverResource(float amount)
        {
            DeliveredResources += amount;
            if (DeliveredResources > _balancing.MaxResources)
                throw new InvalidOperationException(
                    $"Cannot deliver {amount} to district {DistrictType} because it exceeds the maximum of {_balancing.MaxResources}.");
            if (DistrictType.HasConstructs())
            {
                // The constructs owed by the running total, minus those already placed. A single
                // delivery may therefore create several constructs, and small deliveries add up.
                // Example: 10 per construct, total 35, 1 placed gives floor(3.5) − 1 = 2 new.
                var totalConstructsToCreate =
                    Mathf.FloorToInt(DeliveredResources / _balancing.DeliveredResourcesForConstruct) -
                    _constructs.Count;
                if (totalConstructsToCreate > 0) CreateConstructs(totalConstructsToCreate);
            }

            // Raised on every delivery even when the stepped value has not changed. The observable
            // extensions drop the repeats.
            OnProgressChanged?.Invoke(IncrementalProgress);
            OnResourcesDelivered?.Invoke(DeliveredResources);
            Logger.LogInfo($"Delivered {amount} to district {DistrictType}. Progress {IncrementalProgress}({Progress})");
        }

        public MonumentDistrictDto ToDto()
        {
            // Arguments follow the DTO constructor's order, where builder ids come before worker
            // ids.
            var constructDtos = _constructs.Select(construct => construct.ToDto()).ToArray();
            return new MonumentDistrictDto(
                DistrictType,
                Center.ToDto(),
                Radius,
                DeliveredResources,
                constructDtos,
                _probabilityCalculator.ToDto(),
                AgentRegistration.ActiveBuilderIds.ToArray(),
                AgentRegistration.Workers.Select(worker => worker.Id).ToArray()
            );
        }

        /// <summary>
        /// A category is drawn separately for each construct. The stopwatch only feeds the debug
        /// log.
        /// </summary>
        private void CreateConstructs(int count)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            for (var i = 0; i < count; i++)
            {
                var shapeCategory = _probabilityCalculator.GetCategory();
                PlaceConstructFromCategory(shapeCategory);
            }

            stopwatch.Stop();
            Logger.LogDebug($"Created {count} constructs in {stopwatch.ElapsedMilliseconds} ms.");
        }

        private void PlaceConstructFromCategory(MonumentDistrictConstructShapeCategory shapeCategory)
        {
            var potentialPosition =
                GetPositionForConstructCategory(shapeCategory);
            var height =
                _constructPlacementCalculator.GetHeightForPlacingConstruct(potentialPosition);
            var construct =
                GetConstructToPlace(potentialPosition, height, shapeCategory);
            // Only shape types that support flipping get a random flip.
            if (construct.Shape.Type.SupportsFlipping()) construct.IsFlipped = Util.Randomness.Random.NextBool();
            AddConstruct(construct);
        }

        /// <summary>
        /// Added before the event is raised, so handlers already see the construct in Constructs.
        /// </summary>
        private void AddConstruct(MonumentDistrictConstruct construct)
        {
            _constructs.Add(construct);
            Logger.LogInfo(
                $"Placed {construct.Shape.Type}/{construct.Shape.Category} construct at {construct.WorldPosition} with height {construct.TotalHeight}.");
            OnConstructPlaced?.Invoke(construct);
        }

        private MonumentDistrictConstruct GetConstructToPlace(Position position, int height,
            MonumentDistrictConstructShapeCategory category)
        {
            var availableConstructs = new List<MonumentDistrictConstruct>();
            // Example: at height 1 the gap is 2, so only shapes no taller than 2 that fit at the
            // position qualify.
            if (height < NewLayerCutoffHeight)
            {
                var cutoffHeightForShapes = NewLayerCutoffHeight - height;
                availableConstructs.AddRange(MonumentDistrictConstructShapes.GetAllShapeWithMaxHeight(cutoffHeightForShapes).Where(shape => _constructPlacementCalculator.CanShapeBePlacedAt(shape, position, height)).Select(shape => new MonumentDistrictConstruct(position, height, shape)));
                Logger.LogDebug(
                    $"Height to place construct was below cutoff height. Found {availableConstructs.Count} constructs to place with a height less than or equal to {cutoffHeightForShapes}.");
            }
            else
            {
                _constructPlacementCalculator.GetAvailableConstructsForPosition(position, height, category)
                    .ForEach(construct => availableConstructs.Add(construct));
                Logger.LogDebug(
                    $"Height to place construct was above cutoff height. Found {availableConstructs.Count} constructs to place.");
            }

            // Fallback to any 1-wide shape that fits at the position.
            if (availableConstructs.Count == 0)
            {
                Logger.LogWarning(
                    $"Could not find a construct to place at {position} with height {height}. Placing a 1 wide construct instead.");
                return (MonumentDistrictConstructShapes.GetAllShapesWithMaxWidth(1).Where(shape => _constructPlacementCalculator.CanShapeBePlacedAt(shape, position, height)).Select(shape => new MonumentDistrictConstruct(position, height, shape)))
                    .TakeRandomOne();
            }

            return availableConstructs.TakeRandomOne();
        }

        private Position GetPositionForConstructCategory(MonumentDistrictConstructShapeCategory shapeCategory)
        {
            // Candidates are the cells within Radius − 1 of the center.
            var possiblePositions = Center.WithinDistance(Radius-1).ToList();
            var potentialPositions = new List<Position>();
            foreach (var position in possiblePositions)
            {
                var distFromCenter = position.DistanceTo(Center);
                var probability =
                    CalculateProbabilityToPlaceConstructOfCategoryAtDistance(shapeCategory, distFromCenter);
                // Each candidate is tested independently against its distance-based probability.
                if (probability.Evaluate()) potentialPositions.Add(position);
            }

            // If no candidate passes, the category weighting is dropped and the pick is made from
            // all candidates.
            if (potentialPositions.Count == 0) return possiblePositions.TakeRandomOne();

            return potentialPositions.TakeRandomOne();
        }

        /// <summary>
        /// Large favours the center, Small the edge, and Medium the middle ring. Example, radius 4:
        /// at distance 0 Large is 1, Medium 0, Small 0. At distance 2, Large is 0.5, Medium 1,
        /// Small 0.5. At distance 3, Large is 0.25, Medium 0.5, Small 0.75.
        /// </summary>
        private float CalculateProbabilityToPlaceConstructOfCategoryAtDistance(
            MonumentDistrictConstructShapeCategory shapeCategory, int distanceFromCenter)
        {
            float probability;
            switch (shapeCategory)
            {
                case MonumentDistrictConstructShapeCategory.Large:
                    probability = Mathf.Max(0, 1 - (float)distanceFromCenter / Radius);
                    break;
                case MonumentDistrictConstructShapeCategory.Medium:
                    probability = Mathf.Max(0, 1 - Mathf.Abs(distanceFromCenter - (float)Radius / 2) / ((float)Radius / 2));
                    break;
                case MonumentDistrictConstructShapeCategory.Small:
                    probability = Mathf.Max(0, (float)distanceFromCenter / Radius);
                    break;
                // A new category value needs its own case here, or placement throws.
                default:
                    throw new NotImplementedException();
            }

            return probability;
        }
    }
}
