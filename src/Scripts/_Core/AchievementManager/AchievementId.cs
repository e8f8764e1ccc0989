/*
 * Lists the achievements and maps each one to a platform key, a localization flag, and
 * localization keys for its name and description. FindByName goes the other way: it checks the
 * enum values through ToSteamKey until one of their keys equals the given text.
 */
using System;
using System.Linq;
using RALVALOR.Core.Localization;
using RALVALOR.Core.Localization.Attributes;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Achievements
{
    [GenerateDtoForEnum]
    public enum AchievementId
    {
        /// <summary>
        /// Only TestAchievement names its keys through this attribute, yet HasLoca still reports
        /// false for it.
        /// </summary>
        [CorrespondingLocalizableKey(TableReferenceId.Achievements, "achievements.TestAchievement.name",
            "achievements.TestAchievement.description")]
        TestAchievement,

        ANewDawn,
        EternalFlame,
        ThroughTheLongNight,
        DarknessWillNotBreakUs,
        StopPokingMe,
        StartingSix,
        TheTribeSurvived,
        Carnivore,
        PeaceOfMind,
        CreaturesOfComfort,
        StrengthInNumbers,
        Exterminator,
        ReeglobDingdong,
        HowShocking,
        BrainOverBrawn
    }

    public static class AchievementIdExtensions
    {
        /// <summary>
        /// The comparison is ordinal and case-sensitive, so "a_new_dawn" gives null, and an unknown
        /// or null name also gives null. The scan stops at the first match, so only the values
        /// before the match get converted.
        /// </summary>
        public static AchievementId? FindByName(string name)
        {
            return Enums.GetValues<AchievementId>()
                .Where(id => ToSteamKey(id).Equals(name))
                .Select(id => new AchievementId?(id))
                .FirstOrDefault();
        }

        public static string ToSteamKey(this AchievementId id)
        {
            // Every member needs an arm here. A member without one throws
            // ArgumentOutOfRangeException, and FindByName also throws once its scan reaches that
            // member.
            return id switch
            {
                AchievementId.TestAchievement => "TEST_ACHIEVEMENT",
                AchievementId.ANewDawn => "A_NEW_DAWN",
                AchievementId.EternalFlame => "ETERNAL_FLAME",
                AchievementId.ThroughTheLongNight => "THROUGH_THE_LONG_NIGHT",
                AchievementId.DarknessWillNotBreakUs => "DARKNESS_WILL_NOT_BREAK_US",
                AchievementId.StopPokingMe => "STOP_POKING_ME",
                AchievementId.StartingSix => "STARTING_SIX",
                AchievementId.TheTribeSurvived => "THE_TRIBE_SURVIVED",
                AchievementId.Carnivore => "CARNIVORE",
                AchievementId.PeaceOfMind => "PEACE_OF_MIND",
                AchievementId.CreaturesOfComfort => "CREATURES_OF_COMFORT",
                AchievementId.StrengthInNumbers => "STRENGTH_IN_NUMBERS",
                AchievementId.Exterminator => "EXTERMINATOR",
                AchievementId.ReeglobDingdong => "REEGLOB_DINGDONG",
                AchievementId.HowShocking => "HOW_SHOCKING",
                AchievementId.BrainOverBrawn => "BRAIN_OVER_BRAWN",
                _ => throw new ArgumentOutOfRangeException(nameof(id), id, null)
            };
        }

        /// <summary>
        /// Only TestAchievement reports false; the default arm gives true to every other member.
        /// </summary>
        public static bool HasLoca(this AchievementId id)
        {
            return id switch
            {
                AchievementId.TestAchievement => false,
                _ => true
            };
        }

        /// <summary>
        /// The key is built from the member's name, so ANewDawn gives "achievements.ANewDawn.name"
        /// and renaming a member changes its key.
        /// </summary>
        public static LocaKey ToNameLocaKey(this AchievementId id) =>
            new(TableReferenceId.Achievements, $"achievements.{id}.name");

        public static LocaKey ToDescriptionLocaKey(this AchievementId id) =>
            new(TableReferenceId.Achievements, $"achievements.{id}.description");
    }
}
