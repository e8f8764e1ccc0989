namespace RALVALOR.Core.Audio.Fabric
{
    // WARNING this is intended for returning the state of a given system. This applies to Calhan's view state with a switch group with most state values within it.
    // Game State would also fit where certain on-screen UI intends to have certain global state, for example.
    public enum FabricCurrentViewValue
    {
        Resumed,           // The normal game view, from which most other views are only dispatched.
        PausedByPlayer,    // Whereas resumed is while the game is indirectly paused (i.e. like strategy mode), this is explicitly when the player has paused it.
        StrategyView,      // The Eye of Calhan
        SpiritualUpgrades,
        Cohesion,
        EventFullScreen,
        BuildingUpgrades,
        Agents,
        CurrentAct,        // Indicates Act 3 (distinct from a Progress View)
        Journey,
        Philosophies,
        LoadingScreen,
    }
}
