namespace RALVALOR.Core.Achievements
{
    // WARNING *static json order* It ruins savefiles!
    // IMPORTANT NOTE: Add new entry in English.json as SteamAchievement/<ACHIEVMENT-NAME>/Name and
    // SteamAchievement/<ACHIEVMENT-NAME>/Description
    public enum AchievementId
    {
        TestAchievement,

        // Acts
        ANewDawn,
        EternalFlame,
        ThroughTheLongNight,
        DarknessWillNotBreakUs,

        // Agents
        StopPokingMe,
        StartingSix,
        TheTribeSurvived,
        Carnivore,
        PeaceOfMind,
        CreaturesOfComfort,
        StrengthInNumbers,
        Exterminator,

        // Building specific
        ReeglobDingdong,
        HowShocking,
        BrainOverBrawn
    }
}
