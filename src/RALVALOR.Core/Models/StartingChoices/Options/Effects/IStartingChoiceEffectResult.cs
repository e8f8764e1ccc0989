/*
 * Declares an applicable starting choice effect result, its instant or after-map-generation
 * timing, and the operations of its settable effects target on members, resources, perks, random
 * upgrades and center tiles.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Tiers;

namespace RALVALOR.Core.Models.StartingChoices.Options.Effects;

public enum StartingChoiceEffectApplicationTiming
{
    /// <summary>
    /// Instant is 0, so it is the default timing.
    /// </summary>
    Instant,
    AfterMapGeneration,
}

public interface IStartingChoiceEffectResult
{
    /// <summary>
    /// Apply takes no arguments; Effects is settable, so a target can be assigned before Apply
    /// runs.
    /// </summary>
    IStartingChoiceEffects Effects { get; set; }
    
    void Apply();
    
    string Description { get; }
    
    StartingChoiceEffectApplicationTiming ApplicationTiming { get; }
}

public interface IStartingChoiceEffects
{
    void AddStartingMembers(int count);
    
    void RemoveStartingMembers(int count);
    
    /// <summary>
    /// Resource amounts here are ints keyed by ResourceType, unlike the float amounts of
    /// IResourceStorage.
    /// </summary>
    void AddStartingResources(IDictionary<ResourceType, int> amount);

    void RemoveStartingResources(IDictionary<ResourceType, int> amount);
    
    void AddPerk(PerkType perkType);

    void GainRandomBuildingUpgrade(TierId tierId, int upgradeCount);
    
    void GainRandomBasicSpiritualUpgrade(int upgradeCount);

    void DisableTileSpawningInCenter(Models.Tiles.TileType tileType);

    void RevealTilesForTileInCenter(Models.Tiles.TileType tileType);
}
