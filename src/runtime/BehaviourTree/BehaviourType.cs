/*
 * Extension methods on BehaviourType that turn a behaviour into per-building values: movement and
 * bag multipliers, torch and explore offsets read from a BuildingsModifiers instance, a
 * precondition check handed to the matching task class, and set-membership flags. Each lookup is a
 * switch whose fallback gives a neutral result (1 for multipliers, 0 for offsets, true for
 * preconditions, false for flags), so behaviours that are not listed are unaffected. Resource
 * clearing works differently. The first call to GetResourceTypesToClear builds a cached table for
 * every behaviour from the keep-lists in CalculateResourceTypesToKeep, and later calls only read
 * that static table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.Buildings;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Tasks.Buildings;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.BehaviourTree
{
    public static class BehaviourTypeExtensions
    {
        /// <summary>
        /// Cache from each BehaviourType to the resource types to clear for it. It is null until
        /// CalculateResourceTypesToClear first runs, then filled in one assignment and never
        /// rebuilt by the code here.
        /// </summary>
        private static IDictionary<BehaviourType, ResourceType[]> _resourceTypesToClear;

        /// <summary>
        /// Returns the movement-time multiplier from the building's task modifiers for the
        /// behaviour. Both HuntersHall behaviours read the same HuntersHall entry, so changing that
        /// entry affects both. Behaviours without an arm, such as CopperFurnace or TradePost, get
        /// 1, which leaves a value unchanged when it is multiplied by the result.
        /// </summary>
        public static float GetMovementTimeMultiplier(this BehaviourType behaviourType,
            BuildingsModifiers buildingsModifiers)
        {
            return behaviourType switch
            {
                BehaviourType.CopperOreMine => buildingsModifiers.CopperOreMine.Task.MovementTimeMultiplier,
                BehaviourType.CropFarm => buildingsModifiers.CropFarm.Task.MovementTimeMultiplier,
                BehaviourType.Excavation => buildingsModifiers.Excavation.Task.MovementTimeMultiplier,
                BehaviourType.ExplorerPlatform => buildingsModifiers.ExplorerPlatform.Task.MovementTimeMultiplier,
                BehaviourType.Granary => buildingsModifiers.Granary.Task.MovementTimeMultiplier,
                BehaviourType.GreenMedicineFarm => buildingsModifiers.GreenMedicineFarm.Task.MovementTimeMultiplier,
                BehaviourType.HuntersHall_HuntingAnimals => buildingsModifiers.HuntersHall.Task.MovementTimeMultiplier,
                BehaviourType.HuntersHall_KillLocustHives => buildingsModifiers.HuntersHall.Task
                    .MovementTimeMultiplier,
                BehaviourType.LumberCamp => buildingsModifiers.LumberCamp.Task.MovementTimeMultiplier,
                BehaviourType.RedMedicineFarm => buildingsModifiers.RedMedicineFarm.Task.MovementTimeMultiplier,
                BehaviourType.ShepherdsGateway => buildingsModifiers.ShepherdsGateway.Task.MovementTimeMultiplier,
                BehaviourType.SpiritLodge => buildingsModifiers.SpiritLodge.Task.MovementTimeMultiplier,
                BehaviourType.Stockpile => buildingsModifiers.Stockpile.Task.MovementTimeMultiplier,
                BehaviourType.StonePit => buildingsModifiers.StonePit.Task.MovementTimeMultiplier,
                BehaviourType.Tinkery => buildingsModifiers.Tinkery.Task.MovementTimeMultiplier,
                BehaviourType.YellowMedicineFarm => buildingsModifiers.YellowMedicineFarm.Task.MovementTimeMultiplier,
                _ => 1f,
            };
        }

        /// <summary>
        /// Same mapping as GetMovementTimeMultiplier, but for bag capacity, with the same fallback
        /// of 1. A new building behaviour needs an arm here as well as in each of the other
        /// modifier switches, or it silently takes the default.
        /// </summary>
        public static float GetBagCapacityMultiplier(this BehaviourType behaviourType,
            BuildingsModifiers buildingsModifiers)
        {
            return behaviourType switch
            {
                BehaviourType.CopperOreMine => buildingsModifiers.CopperOreMine.Task.BagCapacityMultiplier,
                BehaviourType.CropFarm => buildingsModifiers.CropFarm.Task.BagCapacityMultiplier,
                BehaviourType.Excavation => buildingsModifiers.Excavation.Task.BagCapacityMultiplier,
                BehaviourType.ExplorerPlatform => buildingsModifiers.ExplorerPlatform.Task.BagCapacityMultiplier,
                BehaviourType.Granary => buildingsModifiers.Granary.Task.BagCapacityMultiplier,
                BehaviourType.GreenMedicineFarm => buildingsModifiers.GreenMedicineFarm.Task.BagCapacityMultiplier,
                BehaviourType.HuntersHall_HuntingAnimals => buildingsModifiers.HuntersHall.Task.BagCapacityMultiplier,
                BehaviourType.HuntersHall_KillLocustHives => buildingsModifiers.HuntersHall.Task
                    .BagCapacityMultiplier,
                BehaviourType.LumberCamp => buildingsModifiers.LumberCamp.Task.BagCapacityMultiplier,
                BehaviourType.RedMedicineFarm => buildingsModifiers.RedMedicineFarm.Task.BagCapacityMultiplier,
                BehaviourType.ShepherdsGateway => buildingsModifiers.ShepherdsGateway.Task.BagCapacityMultiplier,
                BehaviourType.SpiritLodge => buildingsModifiers.SpiritLodge.Task.BagCapacityMultiplier,
                BehaviourType.Stockpile => buildingsModifiers.Stockpile.Task.BagCapacityMultiplier,
                BehaviourType.StonePit => buildingsModifiers.StonePit.Task.BagCapacityMultiplier,
                BehaviourType.Tinkery => buildingsModifiers.Tinkery.Task.BagCapacityMultiplier,
                BehaviourType.YellowMedicineFarm => buildingsModifiers.YellowMedicineFarm.Task.BagCapacityMultiplier,
                _ => 1f,
            };
        }

        /// <summary>
        /// Reads the torch light intensity offset from the building's task modifiers. Offsets are
        /// integers, and the fallback is 0, where the multiplier lookups fall back to 1.
        /// </summary>
        public static int GetTorchLightIntensityOffset(this BehaviourType behaviourType,
            BuildingsModifiers buildingsModifiers)
        {
            return behaviourType switch
            {
                BehaviourType.CopperOreMine => buildingsModifiers.CopperOreMine.Task.Torch.LightIntensityOffset,
                BehaviourType.CropFarm => buildingsModifiers.CropFarm.Task.Torch.LightIntensityOffset,
                BehaviourType.Excavation => buildingsModifiers.Excavation.Task.Torch.LightIntensityOffset,
                BehaviourType.ExplorerPlatform => buildingsModifiers.ExplorerPlatform.Task.Torch.LightIntensityOffset,
                BehaviourType.Granary => buildingsModifiers.Granary.Task.Torch.LightIntensityOffset,
                BehaviourType.GreenMedicineFarm => buildingsModifiers.GreenMedicineFarm.Task.Torch.LightIntensityOffset,
                BehaviourType.HuntersHall_HuntingAnimals => buildingsModifiers.HuntersHall.Task.Torch
                    .LightIntensityOffset,
                BehaviourType.HuntersHall_KillLocustHives => buildingsModifiers.HuntersHall.Task.Torch
                    .LightIntensityOffset,
                BehaviourType.LumberCamp => buildingsModifiers.LumberCamp.Task.Torch.LightIntensityOffset,
                BehaviourType.RedMedicineFarm => buildingsModifiers.RedMedicineFarm.Task.Torch.LightIntensityOffset,
                BehaviourType.ShepherdsGateway => buildingsModifiers.ShepherdsGateway.Task.Torch.LightIntensityOffset,
                BehaviourType.SpiritLodge => buildingsModifiers.SpiritLodge.Task.Torch.LightIntensityOffset,
                BehaviourType.Stockpile => buildingsModifiers.Stockpile.Task.Torch.LightIntensityOffset,
                BehaviourType.StonePit => buildingsModifiers.StonePit.Task.Torch.LightIntensityOffset,
                BehaviourType.Tinkery => buildingsModifiers.Tinkery.Task.Torch.LightIntensityOffset,
                BehaviourType.YellowMedicineFarm => buildingsModifiers.YellowMedicineFarm.Task.Torch
                    .LightIntensityOffset,
                _ => 0,
            };
        }

        /// <summary>
        /// Torch radius counterpart of GetTorchLightIntensityOffset, with the same sixteen
        /// behaviours and the same fallback of 0.
        /// </summary>
        public static int GetTorchRadiusOffset(this BehaviourType behaviourType, BuildingsModifiers buildingsModifiers)
        {
            return behaviourType switch
            {
                BehaviourType.CopperOreMine => buildingsModifiers.CopperOreMine.Task.Torch.RadiusOffset,
                BehaviourType.CropFarm => buildingsModifiers.CropFarm.Task.Torch.RadiusOffset,
                BehaviourType.Excavation => buildingsModifiers.Excavation.Task.Torch.RadiusOffset,
                BehaviourType.ExplorerPlatform => buildingsModifiers.ExplorerPlatform.Task.Torch.RadiusOffset,
                BehaviourType.Granary => buildingsModifiers.Granary.Task.Torch.RadiusOffset,
                BehaviourType.GreenMedicineFarm => buildingsModifiers.GreenMedicineFarm.Task.Torch.RadiusOffset,
                BehaviourType.HuntersHall_HuntingAnimals => buildingsModifiers.HuntersHall.Task.Torch.RadiusOffset,
                BehaviourType.HuntersHall_KillLocustHives => buildingsModifiers.HuntersHall.Task.Torch.RadiusOffset,
                BehaviourType.LumberCamp => buildingsModifiers.LumberCamp.Task.Torch.RadiusOffset,
                BehaviourType.RedMedicineFarm => buildingsModifiers.RedMedicineFarm.Task.Torch.RadiusOffset,
                BehaviourType.ShepherdsGateway => buildingsModifiers.ShepherdsGateway.Task.Torch.RadiusOffset,
                BehaviourType.SpiritLodge => buildingsModifiers.SpiritLodge.Task.Torch.RadiusOffset,
                BehaviourType.Stockpile => buildingsModifiers.Stockpile.Task.Torch.RadiusOffset,
                BehaviourType.StonePit => buildingsModifiers.StonePit.Task.Torch.RadiusOffset,
                BehaviourType.Tinkery => buildingsModifiers.Tinkery.Task.Torch.RadiusOffset,
                BehaviourType.YellowMedicineFarm => buildingsModifiers.YellowMedicineFarm.Task.Torch.RadiusOffset,
                _ => 0,
            };
        }

        /// <summary>
        /// Explore radius offset per behaviour. As with the torch offsets, any behaviour outside
        /// the sixteen listed gets 0.
        /// </summary>
        public static int GetExploreRadiusOffset(this BehaviourType behaviourType,
            BuildingsModifiers buildingsModifiers)
        {
            return behaviourType switch
            {
                BehaviourType.CopperOreMine => buildingsModifiers.CopperOreMine.Task.ExploreRadiusOffset,
                BehaviourType.CropFarm => buildingsModifiers.CropFarm.Task.ExploreRadiusOffset,
                BehaviourType.Excavation => buildingsModifiers.Excavation.Task.ExploreRadiusOffset,
                BehaviourType.ExplorerPlatform => buildingsModifiers.ExplorerPlatform.Task.ExploreRadiusOffset,
                BehaviourType.Granary => buildingsModifiers.Granary.Task.ExploreRadiusOffset,
                BehaviourType.GreenMedicineFarm => buildingsModifiers.GreenMedicineFarm.Task.ExploreRadiusOffset,
                BehaviourType.HuntersHall_HuntingAnimals => buildingsModifiers.HuntersHall.Task.ExploreRadiusOffset,
                BehaviourType.HuntersHall_KillLocustHives => buildingsModifiers.HuntersHall.Task
                    .ExploreRadiusOffset,
                BehaviourType.LumberCamp => buildingsModifiers.LumberCamp.Task.ExploreRadiusOffset,
                BehaviourType.RedMedicineFarm => buildingsModifiers.RedMedicineFarm.Task.ExploreRadiusOffset,
                BehaviourType.ShepherdsGateway => buildingsModifiers.ShepherdsGateway.Task.ExploreRadiusOffset,
                BehaviourType.SpiritLodge => buildingsModifiers.SpiritLodge.Task.ExploreRadiusOffset,
                BehaviourType.Stockpile => buildingsModifiers.Stockpile.Task.ExploreRadiusOffset,
                BehaviourType.StonePit => buildingsModifiers.StonePit.Task.ExploreRadiusOffset,
                BehaviourType.Tinkery => buildingsModifiers.Tinkery.Task.ExploreRadiusOffset,
                BehaviourType.YellowMedicineFarm => buildingsModifiers.YellowMedicineFarm.Task.ExploreRadiusOffset,
                _ => 0,
            };
        }

        /// <summary>
        /// Asks the task class tied to the behaviour whether the agent can start it, passing the
        /// context through unchanged. This list is wider than the modifier switches, because
        /// CopperFurnace and TradePost have checks here too. Every other behaviour returns true, so
        /// this method never blocks it.
        /// </summary>
        public static bool PreconditionFulfilled(this BehaviourType behaviourType, Context<Agent> context)
        {
            return behaviourType switch
            {
                // Buildings
                BehaviourType.CopperFurnace => CopperFurnaceTask.PreconditionFulfilled(context),
                BehaviourType.CopperOreMine => CopperOreMineTask.PreconditionFulfilled(context),
                BehaviourType.CropFarm => CropFarmTask.PreconditionFulfilled(context),
                BehaviourType.Excavation => ExcavationTask.PreconditionFulfilled(context),
                BehaviourType.ExplorerPlatform => ExplorerPlatformTask.PreconditionFulfilled(context),
                BehaviourType.Granary => GranaryTask.PreconditionFulfilled(context),
                BehaviourType.GreenMedicineFarm => GreenMedicineFarmTask.PreconditionFulfilled(context),
                BehaviourType.HuntersHall_HuntingAnimals => HuntersHallTask.PreconditionFulfilled(context),
                BehaviourType.HuntersHall_KillLocustHives => HuntersHallKillLocustHivesTask.PreconditionFulfilled(
                    context),
                BehaviourType.LumberCamp => LumberCampTask.PreconditionFulfilled(context),
                BehaviourType.RedMedicineFarm => RedMedicineFarmTask.PreconditionFulfilled(context),
                BehaviourType.ShepherdsGateway => ShepherdsGatewayTask.PreconditionFulfilled(context),
                BehaviourType.SpiritLodge => SpiritLodgeTaskNew.PreconditionFulfilled(context),
                BehaviourType.Stockpile => StockpileTask.PreconditionFulfilled(context),
                BehaviourType.StonePit => StonePitTask.PreconditionFulfilled(context),
                BehaviourType.Tinkery => TinkeryTask.PreconditionFulfilled(context),
                BehaviourType.YellowMedicineFarm => YellowMedicineFarmTask.PreconditionFulfilled(context),
                BehaviourType.TradePost => TradePostTask.PreconditionFulfilled(context),

                // Default
                _ => true
            };
        }

        /// <summary>
        /// True for the same sixteen behaviours that have arms in the modifier switches.
        /// CopperFurnace and TradePost return false here even though they have preconditions, as
        /// does every other unlisted value.
        /// </summary>
        public static bool IsBuildingTask(this BehaviourType behaviourType)
        {
            return behaviourType switch
            {
                BehaviourType.CopperOreMine => true,
                BehaviourType.CropFarm => true,
                BehaviourType.Excavation => true,
                BehaviourType.ExplorerPlatform => true,
                BehaviourType.Granary => true,
                BehaviourType.GreenMedicineFarm => true,
                BehaviourType.HuntersHall_HuntingAnimals => true,
                BehaviourType.HuntersHall_KillLocustHives => true,
                BehaviourType.LumberCamp => true,
                BehaviourType.RedMedicineFarm => true,
                BehaviourType.ShepherdsGateway => true,
                BehaviourType.SpiritLodge => true,
                BehaviourType.Stockpile => true,
                BehaviourType.StonePit => true,
                BehaviourType.Tinkery => true,
                BehaviourType.YellowMedicineFarm => true,
                _ => false
            };
        }

        /// <summary>
        /// Returns the cached array of resources to clear for the behaviour, building the whole
        /// table on first use.
        /// </summary>
        public static ResourceType[] GetResourceTypesToClear(this BehaviourType behaviourType)
        {
            // Must run before the lookup, because the dictionary stays null until the first call.
            // Later calls return at once from the null check.
            CalculateResourceTypesToClear();
            // The table only has keys for the values Enums.GetValues yields, so any other
            // BehaviourType value makes the indexer throw KeyNotFoundException. Every caller gets
            // the same array instance, so writing into it would change the result of all later
            // calls.
            return _resourceTypesToClear[behaviourType];
        }

        /// <summary>
        /// Only the four behaviours listed give true. The fallback gives false for every other
        /// value, including all building behaviours.
        /// </summary>
        public static bool IsRelatedToInsaneBehaviour(this BehaviourType behaviourType)
        {
            return behaviourType switch
            {
                BehaviourType.BuildAltar => true,
                BehaviourType.BuildMonument => true,
                BehaviourType.Sacrificing => true,
                BehaviourType.DeliverRelic => true,

                // Default
                _ => false
            };
        }

        /// <summary>
        /// Fills _resourceTypesToClear once. For each behaviour it takes the resources to keep and
        /// stores every other resource type as the set to clear.
        /// </summary>
        private static void CalculateResourceTypesToClear()
        {
            // This guard makes the build happen only on the first call; without it, every lookup
            // would rebuild the full table.
            if (_resourceTypesToClear is not null)
            {
                return;
            }

            // ToDictionary walks every BehaviourType value, so the table is complete after this
            // single assignment.
            _resourceTypesToClear =
                Enums.GetValues<BehaviourType>().ToDictionary(key => key, key =>
                {
                    // The keep-list is turned into a list once, so that the Contains test below
                    // does not re-run the iterator for each resource type.
                    List<ResourceType> resourcesToKeep = CalculateResourceTypesToKeep(key).ToList();
                    // A behaviour with no keep-list clears nothing, not everything. For example,
                    // Excavation, Tinkery, ExplorerPlatform, ShepherdsGateway, TradePost and
                    // HuntersHall_KillLocustHives yield no resources, so their entry is an empty
                    // array.
                    if (resourcesToKeep.Count == 0)
                    {
                        // Array.Empty returns one shared empty array, so all behaviours without a
                        // keep-list share the same instance.
                        return Array.Empty<ResourceType>();
                    }

                    // This is the complement of the keep-list over all resource types. For
                    // example, StonePit keeps only Stone, so its entry is every ResourceType
                    // except Stone. CropFarm keeps Food and Crop, so both are left out and all the
                    // others are cleared.
                    return Enums.GetValues<ResourceType>()
                        .Where(type => !resourcesToKeep.Contains(type))
                        .ToArray();
                });
        }

        /// <summary>
        /// Lists the resources kept for a behaviour. Each case yields its items and then stops the
        /// iterator. Only CalculateResourceTypesToClear reads it, and it turns an empty sequence
        /// into an empty clear list.
        /// </summary>
        private static IEnumerable<ResourceType> CalculateResourceTypesToKeep(this BehaviourType behaviourType)
        {
            // A behaviour with no matching case leaves the switch, which ends the iterator with
            // nothing yielded.
            switch (behaviourType)
            {
                case BehaviourType.CopperOreMine:
                    yield return ResourceType.CopperOre;
                    yield break;

                // CopperFurnace and SpiritLodge have the largest keep-lists here, three types
                // each, so they clear the fewest resources.
                case BehaviourType.CopperFurnace:
                    yield return ResourceType.CopperOre;
                    yield return ResourceType.Wood;
                    yield return ResourceType.Copper;
                    yield break;

                // CropFarm, Granary and HuntersHall_HuntingAnimals all keep Food, so none of them
                // clear it.
                case BehaviourType.CropFarm:
                    yield return ResourceType.Food;
                    yield return ResourceType.Crop;
                    yield break;

                case BehaviourType.Granary:
                    yield return ResourceType.Food;
                    yield break;

                case BehaviourType.GreenMedicineFarm:
                    yield return ResourceType.Toad;
                    yield return ResourceType.GreenMedicine;
                    yield break;

                // This keep-list applies only to the hunting behaviour.
                // HuntersHall_KillLocustHives has no case and so clears nothing, even though both
                // share HuntersHall modifiers.
                case BehaviourType.HuntersHall_HuntingAnimals:
                    yield return ResourceType.Food;
                    yield return ResourceType.Meat;
                    yield break;

                case BehaviourType.LumberCamp:
                    yield return ResourceType.Wood;
                    yield return ResourceType.LogOfWood;
                    yield break;

                case BehaviourType.RedMedicineFarm:
                    yield return ResourceType.Poppy;
                    yield return ResourceType.RedMedicine;
                    yield break;

                case BehaviourType.SpiritLodge:
                    yield return ResourceType.RedMedicine;
                    yield return ResourceType.GreenMedicine;
                    yield return ResourceType.YellowMedicine;
                    yield break;

                // Stockpile keeps Wood and Stone together. Wood is also kept by LumberCamp and
                // CopperFurnace, and Stone by StonePit.
                case BehaviourType.Stockpile:
                    yield return ResourceType.Wood;
                    yield return ResourceType.Stone;
                    yield break;

                case BehaviourType.StonePit:
                    yield return ResourceType.Stone;
                    yield break;

                // This is the last case. Any behaviour added below needs its own yield break so
                // that it does not run on into code after it.
                case BehaviourType.YellowMedicineFarm:
                    yield return ResourceType.Mushroom;
                    yield return ResourceType.YellowMedicine;
                    yield break;
            }
        }
    }
}
