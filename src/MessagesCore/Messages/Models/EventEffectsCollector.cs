/*
 * Collects the outcomes that an event option asks for as a list of IEventEffect objects, instead
 * of changing the game at once. Each public method builds an effect and appends it to Effects,
 * which is the only state here and which no method here clears. Most calls add a new entry, so
 * repeated calls stay separate effects in call order. Storage additions, storage removals, agent
 * disappearances and per-agent fear changes instead fold into an earlier matching effect, and that
 * effect keeps the list position of the first such call.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.InnerConflict;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Messages.Events.Definitions.Effects;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.Messages
{
    public class EventEffectsCollector : IEventEffects
    {
        /// <summary>
        /// A call such as AddPerk(type) with no further argument binds to this overload, not to a
        /// params one. C# prefers a normal form over an expanded params form.
        /// </summary>
        public void AddPerk(PerkType type)
        {
            Effects.Add(new AddPerkEffect(type));
        }

        public void AddPerk(PerkType type, BuildingType assignedBuilding)
        {
            Effects.Add(new AddWorkerPerkEffect(type, assignedBuilding));
        }

        /// <summary>
        /// When no agents are given, params supplies an empty array to the effect.
        /// </summary>
        public void AddPerk(PerkType type, params Agent[] agents)
        {
            Effects.Add(new AddAgentsPerkEffect(type, agents));
        }

        public void AddPerk(PerkType type, QuadrantId quadrantId)
        {
            Effects.Add(new AddQuadrantPerkEffect(type, quadrantId));
        }

        /// <summary>
        /// As with the agent overload, a call with no factions passes an empty array.
        /// </summary>
        public void AddPerk(PerkType type, params FactionType[] factionTypes)
        {
            Effects.Add(new AddFactionPerkEffect(type, factionTypes));
        }

        public void RemoveAllPerks(PerkType type)
        {
            Effects.Add(new RemoveAllPerksEffect(type));
        }
        
        public void RemoveAgentPerk(PerkType type, Agent agent)
        {
            Effects.Add(new RemoveAgentPerkEffect(type, agent));
        }

        /// <summary>
        /// Created once with the collector and never replaced, though the list itself stays
        /// mutable. The merging methods below search it by effect type, so entries added from
        /// outside also take part in merging.
        /// </summary>
        public IList<IEventEffect> Effects { get; } = new List<IEventEffect>();

        public void AddAmountToStorage(ResourceType type, int amount)
        {
            // Takes the first AddAmountToStorageEffect whatever its resource type. For example,
            // AddAmountToStorage(x, 10) followed by AddAmountToStorage(y, 4) yields one effect
            // that holds both through AddAmount, not two effects. How amounts for the same type
            // combine is left to that effect.
            AddAmountToStorageEffect effectForSameStorageAgain =
                Effects.OfType<AddAmountToStorageEffect>().FirstOrDefault();
            if (effectForSameStorageAgain != null)
            {
                effectForSameStorageAgain.AddAmount(type, amount);
            }
            else
            {
                Effects.Add(new AddAmountToStorageEffect(type, amount));
            }
        }

        public void RemoveAmountFromStorage(ResourceType type, int amount)
        {
            // Merges like AddAmountToStorage but searches its own effect type, so additions and
            // removals never share an entry.
            RemoveAmountFromStorageEffect effectForSameStorageAgain =
                Effects.OfType<RemoveAmountFromStorageEffect>().FirstOrDefault();
            if (effectForSameStorageAgain != null)
            {
                effectForSameStorageAgain.AddAmount(type, amount);
            }
            else
            {
                Effects.Add(new RemoveAmountFromStorageEffect(type, amount));
            }
        }

        public void SpawnAgents(int count, int distanceFromTheFire)
        {
            Effects.Add(new SpawnAgentsEffect(count));
        }

        public void SpawnAgentsWithParameters(int count, int distanceFromTheFire, IDictionary<NeedType, int> needs,
            IDictionary<FactionType, int> factionOpinions, int fear = -1)
        {
            Effects.Add(new SpawnAgentsWithParametersEffect(count, needs, factionOpinions, fear));
        }

        public void LetAgentDisappear(Agent agent, DisappearingReason reason)
        {
            switch (reason)
            {
                // Every reason value falls into this single section, because Default and default
                // share it. Agents are pooled into the first AgentsDisappearEffect in the list
                // whatever reason was given, and the reason is not handed to the effect.
                case DisappearingReason.Default:
                default:
                    AgentsDisappearEffect effectForSameReasonAgain =
                        Effects.OfType<AgentsDisappearEffect>().FirstOrDefault();
                    if (effectForSameReasonAgain != null)
                    {
                        effectForSameReasonAgain.AddAgent(agent);
                    }
                    else
                    {
                        Effects.Add(new AgentsDisappearEffect(agent));
                    }

                    break;
            }
        }

        public void IncreaseTolerance(int amount)
        {
            Effects.Add(new IncreaseToleranceEffect(amount));
        }

        public void DecreaseTolerance(int amount)
        {
            Effects.Add(new DecreaseToleranceEffect(amount));
        }

        public void IncreaseStability(int amount)
        {
            Effects.Add(new IncreaseStabilityEffect(amount));
        }

        public void DecreaseStability(int amount)
        {
            Effects.Add(new DecreaseStabilityEffect(amount));
        }

        public void IncreaseNeedOfAllAgents(NeedType needType, int change)
        {
            Effects.Add(new IncreaseNeedOfAllAgentsEffect(needType, change));
        }

        public void DecreaseNeedOfAllAgents(NeedType needType, int change)
        {
            Effects.Add(new DecreaseNeedOfAllAgentsEffect(needType, change));
        }

        public void IncreaseNeedOfAllAgentsInFaction(NeedType needType, FactionType factionType,
            int change)
        {
            // Both faction-need effect constructors take the faction before the need, which is the
            // reverse of these methods' parameter order.
            Effects.Add(new IncreaseNeedOfAllAgentsInFaction(factionType, needType, change));
        }

        public void DecreaseNeedOfAllAgentsInFaction(NeedType needType, FactionType factionType,
            int change)
        {
            Effects.Add(new DecreaseNeedOfAllAgentsInFactionEffect(factionType, needType, change));
        }

        public void IncreaseNeedOfBuildingWorkers(NeedType needType, BuildingType assignedBuilding, int change)
        {
            Effects.Add(new IncreaseNeedOfBuildingWorkersEffect(needType, assignedBuilding, change));
        }

        public void IncrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType treeType, int amount)
        {
            Effects.Add(new IncrementSpiritualUpgradesProgressEffect(treeType, amount));
        }

        public void DecrementSpiritualUpgradeProgress(SpiritualUpgradeTreeType treeType, int amount)
        {
            Effects.Add(new DecrementSpiritualUpgradesProgressEffect(treeType, amount));
        }

        public void DestroyRandomBuildings(int count, params BuildingType[] buildingsToExclude)
        {
            Effects.Add(new DestroyRandomBuildingsEffect(count));
        }

        public void DestroyRandomBuildingsOfType(int count, BuildingType buildingType)
        {
            Effects.Add(new DestroyRandomBuildingsOfTypeEffect(count, buildingType));
        }

        public void DestroyAllBuildingsOfType(BuildingType buildingType)
        {
            Effects.Add(new DestroyAllBuildingsOfTypeEffect(buildingType));
        }
        
        public void DestroyAllCrops()
        {
            Effects.Add(new DestroyAllCropsEffect());
        }

        public void ChangeFactionOpinion(Agent agent, FactionType id, int change)
        {
            Effects.Add(new ChangeFactionOpinionEffect(agent, id, change));
        }
        
        public void ChangeAgentFear(Agent agent, int change)
        {
            // Groups agents by an equal Change value, whatever their faction. For example, calling
            // with (a, 5), then (b, -2), then (c, 5) gives two effects: one with a and c at 5, and
            // one with b at -2.
            AgentsChangeFearEffect effectForSameFaction =
                Effects.OfType<AgentsChangeFearEffect>().FirstOrDefault(effect => effect.Change == change);
            if (effectForSameFaction != null)
            {
                effectForSameFaction.AddAgent(agent);
            }
            else
            {
                Effects.Add(new AgentsChangeFearEffect(agent, change));
            }
        }

        public void ChangeAllAgentsFear(int change)
        {
            Effects.Add(new ChangeAllAgentsFearEffect(change));
        }

        public void ChangeFactionFear(FactionType factionType, int change)
        {
            Effects.Add(new ChangeFactionFearEffect(factionType, change));
        }

        /// <summary>
        /// A new entry is added on each call, so the same conflict and faction given twice yields
        /// two separate score effects.
        /// </summary>
        public void AddInnerConflictScore(InnerConflictType innerConflictType, FactionType factionType,
            int score)
        {
            Effects.Add(new AddInnerConflictScoreEffect(innerConflictType, factionType, score));
        }

        public void AddFreeSpiritualUpgrades(SpiritualUpgradeTreeType treeType, int amount)
        {
            Effects.Add(new AddFreeSpiritualUpgradesEffect(treeType, amount));
        }

        public void DisableSpiritualTree(SpiritualUpgradeTreeType treeType)
        {
            Effects.Add(new DisableSpiritualTreeEffect(treeType));
        }

        public void DisableFaction(FactionType factionType)
        {
            Effects.Add(new DisableFactionEffect(factionType));
        }

        public void ActivateFaction(FactionType factionType)
        {
            Effects.Add(new ActivateFactionEffect(factionType));
        }

        public void SetAgentTrait(Agent agent, BasicTraitType traitType, int value)
        {
            Effects.Add(new SetAgentTraitEffect(agent, traitType, value));
        }

        public void ScheduleEvent(EventId eventId, int ticksToShow)
        {
        }

        public void ScheduleEventWithChance(EventId eventId, int ticksToShow, float chance)
        {
            Effects.Add(new ScheduleEventWithChanceEffect(eventId, chance));
        }

        public void ScheduleEventsWithChance(IDictionary<EventId, float> events, int ticksToShow)
        {
            Effects.Add(new ScheduleEventsWithChanceEffect(events));
        }

        public void ConvertAgentsWithWeirdPerkToInsanePerk()
        {
            Effects.Add(new ConvertAgentsWithWeirdPerkToInsanePerkEffect());
        }

        public void DestroyAllOutpostQuadrants()
        {
            Effects.Add(new DestroyAllOutpostQuadrantsEffect());
        }
    }
}
