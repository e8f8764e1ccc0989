/*
 * Names the localization tables by area of the game; the values are implicit, so inserting a
 * member shifts the numbers of every member after it.
 */
namespace RALVALOR.Core.Localization
{
    public enum TableReferenceId
    {
        Events,
        Notifications,
        Modifiers, 
        Perks,
        Buildings,
        Time,
        Game,
        Tribe,
        Journey,
        BuildingUpgrades,
        SpiritualUpgrades,
        Philosophies,
        Disasters,
        Tutorials,
        Credits,
        Acts,
        Quadrants,
        Trade,
        World,
        Achievements,
        CutScenes
    }
}
