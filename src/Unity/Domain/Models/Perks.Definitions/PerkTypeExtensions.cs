/*
 * Extension methods on PerkType that derive display data from the enum member's name and sort
 * members into groups. The localisation key and the USS class name are both built from the member
 * name through string interpolation, so renaming an enum member changes the key and the class the
 * UI looks up. IsForAct and HasLoca are explicit switches with a default arm, so any new member
 * gets the default answer unless it is listed.
 */
using RALVALOR.Core.Localization;
using RALVALOR.Core.Util;

namespace RALVALOR.Core.Models.Perks.Definitions
{
    public static class PerkTypeExtensions
    {
        /// <summary>
        /// The key has the form perks.&lt;MemberName&gt;.name in the Perks table; for example,
        /// PerkType.Neurotic gives perks.Neurotic.name.
        /// </summary>
        public static LocaKey ToNameLocaKey(this PerkType type) =>
            new LocaKey(TableReferenceId.Perks, $"perks.{type}.name");
        
        /// <summary>
        /// The name is kebab-cased first. Any underscore still left is then removed, and the perk-
        /// prefix is added.
        /// </summary>
        public static string ToUssClassName(this PerkType type) => $"perk-{type.ToKebabCase(true).Replace("_", "")}";

        public static bool IsForAct(this PerkType type)
        {
            // Only the members listed below return true. Any member that is not listed, including
            // a newly added act perk, falls to the default arm and returns false.
            return type switch
            {
                // Act 1.
                PerkType.ActOne_AFreshStart => true,
                PerkType.ActOne_ContentToBeAlive => true,
                PerkType.ActOne_ShockingPast => true,
                PerkType.ActOne_ThroughDarknessAndFog => true,

                // Act 2.
                PerkType.ActTwo_CostOfEfficiency => true,
                PerkType.ActTwo_ExpandingMinds => true,
                PerkType.ActTwo_Inspiration => true,
                PerkType.ActTwo_MakingHay => true,
                PerkType.ActTwo_TimeToInvest => true,
                PerkType.ActTwo_SpiritualNeed => true,

                // Act 3.
                PerkType.ActThreeShortTempers => true,
                PerkType.ActThreeWanderlust => true,
                PerkType.ActThreeNeedToTalk => true,
                PerkType.ActThreeSenseOfPurpose => true,
                PerkType.ActThreeSenseOfBelonging => true,
                PerkType.ActThreeSpiritualNeed => true,
                PerkType.ActThreeProsperousTimes => true,

                // Act 4.
                PerkType.ActFourExodus => true,
                PerkType.ActFourZeitgeist => true,
                PerkType.ActFourFourWinds => true,
                PerkType.ActFourSlippingGrip => true,
                PerkType.ActFourSocietalCracks => true,
                PerkType.ActFourDisbelief => true,

                // Act 5.
                PerkType.ActFiveDespair => true,
                PerkType.ActFiveCollapse => true,
                PerkType.ActFiveUnrest => true,
                PerkType.ActFiveLossOfControl => true,
                    
                _ => false
            };
        }

        /// <summary>
        /// Only BeingWeird reports that it has no localisation. Every other member, including new
        /// ones, counts as localised.
        /// </summary>
        public static bool HasLoca(this PerkType type) => type switch
        {
            PerkType.BeingWeird => false,

            _ => true
        };
    }
}
