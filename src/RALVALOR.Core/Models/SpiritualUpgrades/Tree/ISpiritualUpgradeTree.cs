/*
 * Declares one spiritual upgrade tree. Progress is tracked in float spiritual points and relics
 * against int goals. It offers a choice between two upgrades or a final one, and it holds free
 * upgrades, an enabled state, and lookup or forced unlock by type. Events signal changes, the
 * point to choose the next upgrade, disabling, and each chosen upgrade.
 */
using System;
using System.Collections.Generic;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Tree;

public delegate void SpiritualUpgradeTreeChangedHandler();
public delegate void SpiritualUpgradeTreeChooseNextUpgradeHandler();
public delegate void SpiritualUpgradeTreeDisabled(SpiritualUpgradeTreeType treeType);
public delegate void SpiritualUpgradeChosenHandler(SpiritualUpgradeType type);

public interface ISpiritualUpgradeTree
{
    event SpiritualUpgradeTreeChangedHandler OnChanged;
    event SpiritualUpgradeTreeChooseNextUpgradeHandler OnChooseNextUpgrade;
    event SpiritualUpgradeTreeDisabled OnDisabled;
    event SpiritualUpgradeChosenHandler OnSpiritualUpgradeChosen;
    
    
    SpiritualUpgradeTreeType TreeType { get; }
    
    /// <summary>
    /// Current values are floats while the goals are ints, so a value such as 9.5 compares below a
    /// goal of 10 without rounding.
    /// </summary>
    float SpiritualPointsCurrent { get; }

    int SpiritualPointsGoal { get; }
    
    float RelicsCurrent { get; }
    
    int RelicsGoal { get; }

    /// <summary>
    /// Dismissed and chosen upgrades are mutable lists, while BasicUpgrades and
    /// AllUpgradesIncludingFinal are read-only sequences.
    /// </summary>
    IList<SpiritualUpgradeType> DismissedUpgrades { get; }
    IEnumerable<SpiritualUpgradeType> BasicUpgrades { get; }

    IEnumerable<SpiritualUpgradeType> AllUpgradesIncludingFinal { get; }
    
    IList<ISpiritualUpgrade> ChosenUpgrades { get; }
    /// <summary>
    /// An Optional around a pair of upgrades, so there may be no pair at all; when present, the
    /// tuple always holds exactly two, next to the two option-choice methods.
    /// </summary>
    Optional<Tuple<ISpiritualUpgrade, ISpiritualUpgrade>> Options { get; }
    
    ISpiritualUpgrade FinalOption { get; }

    bool NextUpgradeCanBeUnlocked { get; }

    bool NextUpgradeIsFinal { get; }

    bool NextUpgradeIsComingSoon { get; }

    bool IsUnlocked(SpiritualUpgradeType spiritualUpgradeType);

    void IncrementProgress(float amount);

    void DecrementProgress(float amount);

    void ChooseNextUpgrade();
    
    void FirstOptionChosen();
    
    void SecondOptionChosen();

    void FinalChosen();

    /// <summary>
    /// Free upgrades are granted in bulk by count and read back both as a count and as a flag.
    /// </summary>
    void GiveFreeUpgrades(int amount);
    int FreeUpgrades { get; }
    bool HasFreeUpgrade { get; }
    
    bool Enabled { get; }

    /// <summary>
    /// Enabled is read-only, so SetEnabled is the only write path in this contract; the OnDisabled
    /// handler carries the tree type.
    /// </summary>
    void SetEnabled(bool enabled);

    SpiritualUpgradeCategory GetCurrentCategory();
    
    ISpiritualUpgrade GetUpgrade(SpiritualUpgradeType type);

    void ForceUnlock(SpiritualUpgradeType type);

}
