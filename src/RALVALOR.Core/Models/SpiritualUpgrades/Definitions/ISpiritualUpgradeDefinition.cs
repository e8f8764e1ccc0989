/*
 * Defines spiritual upgrades. Each definition names its type and applies, removes or lists
 * modifications against a given Modifiers object.
 */
using System.Collections.Generic;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Modifications;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions;

public interface ISpiritualUpgradeDefinition
{
    SpiritualUpgradeType Type { get; }

    void Apply(Modifiers modifiers);

    void Remove(Modifiers modifiers);

    IEnumerable<IModifications> GetModifications(Modifiers modifiers);
}

/// <summary>
/// Only the first member of each block has an explicit value, and the rest count up, giving 1 to 9,
/// 10 to 15, 16 to 22 and 23 to 34. Inserting a member inside a block shifts every later implicit
/// value. For example, a member added after FocusCarcosa makes FungoidEnhancements 10, which
/// collides with CultistMindset.
/// </summary>
public enum SpiritualUpgradeType
{
    DisciplineAndOrder = 1,
    FocusCarcosa,
    TheShepherdTakesCare,
    WhispersInTheDark,
    MushroomOvergrowth,
    FungalGland,
    ShepherdsGateway,
    FeedingTheFeeble,
    FungoidEnhancements,
    
    // --- RED ---
    CultistMindset = 10,
    SlavesToTheYellowKing,
    NoBetrayalInDeed,
    NoBetrayalInWord,
    NoBetrayalInThought,
    KissOfDeath,
    
    // -- GREEN ---
    PleasureDens = 16,
    ComfortablyNumb,
    FreeOfPain,
    ChildrenToTheMother,
    WarmAndSafe,
    LessShame,
    LoveLetLoose,
    
    // --- YELLOW ---
    DisorderAndFreedom = 23,
    FermentedFruit,
    ConsoledPsyche,
    EusebianFields,
    GuidingTheWay,
    MusicAndPlay,
    HealingFrenzy,
    JoyousBrawlers,
    SpiritsOfTheForest,
    WildReproduction,
    TwiceBorn,    
    LiveAndLetLive,
}
