/*
 * Turns modifications into localized, player-facing effect text for perks, journey items and
 * events, building and spiritual upgrades, medicine distributions, philosophies, tolerance and
 * stability. Most entry points follow the same steps: build a temporary object from a definition
 * or a live value, apply its modifications to the shared static Modifiers, render them through the
 * private LocalizeEffect core, then Reset the object in a finally block. The core walks each
 * modification group, filters it by an id, and writes the modifier name, restriction lines and a
 * colorized value. Localize over a list of modifications labels each line by the runtime type of
 * its Id instead. Dispose swaps in a fresh Modifiers instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Factions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.BuildingUpgrades;
using RALVALOR.Core.Models.BuildingUpgrades.Definitions;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Factions.Philosophical;
using RALVALOR.Core.Models.Journeys;
using RALVALOR.Core.Models.Journeys.Events;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using RALVALOR.Core.Models.Journeys.Perks;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.Monument.Districts;
using RALVALOR.Core.Models.Perks;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Models.Philosophies;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades.Tree;
using RALVALOR.Core.Models.Tribe;
using RALVALOR.Core.Models.Tribe.Stability;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Util.Logging;

using RALVALOR.Core.Util;

namespace RALVALOR.Core.Localization
{

    public static class ModificationLocalizationExtensions
    {
        /// <summary>
        /// Header placed above the journey section of a journey item's description.
        /// </summary>
        public static readonly LocaKey JourneyItemEffectsJourneyEffect = new LocaKey(TableReferenceId.Journey, "journeyItemEffects.JourneyEffect");

        /// <summary>
        /// Header placed above the tribe section, which describes the perk type that corresponds to
        /// the journey item.
        /// </summary>
        public static readonly LocaKey JourneyItemEffectsTribeEffect = new LocaKey(TableReferenceId.Journey, "journeyItemEffects.TribeEffect");
        /// <summary>
        /// Shared target for every temporary object's ApplyModification. It is not readonly because
        /// Dispose replaces it, and each entry point reads it at call time.
        /// </summary>
        private static Modifiers Modifiers = new Modifiers();
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(ModificationLocalizationExtensions));

        /// <summary>
        /// Replaces the shared Modifiers with a new instance, so later calls bind their temporary
        /// objects to it.
        /// </summary>
        public static void Dispose()
        {
            Modifiers = new Modifiers();
        }

        /// <summary>
        /// Describes a perk type without a live perk by building one from its definition, then
        /// reading it back through the core with the key PerkId(0, perkType).
        /// </summary>
        public static string LocalizeEffect(this PerkType perkType)
        {
            IPerkDefinition perkDefinition;
            try
            {
                // An ArgumentException from the lookup becomes the perk name plus a visible marker
                // instead of propagating, so callers still get text.
                perkDefinition = ModificationLocalizationInstanceHolder.PerkService.FindDefinitionByType(perkType);
            }
            catch (ArgumentException)
            {
                //This happens and excpetion happens when the perk is not in the PerkService but the PerkType exists
                return perkType.ToNameLocaKey().Localize() + " [PerkDefinition missing]";
            }

            // Temporary perk with id 0, the shared Modifiers and a function that always returns 0.
            // Its modifications exist only to be read back below.
            var fakePerk = new Perk(0, Modifiers, () => 0, 0, perkDefinition);
            fakePerk.ApplyModification();

            try
            {
                // The PerkId uses the same 0 as the temporary perk, because the core keeps only
                // the modifications whose id matches.
                return LocalizeEffect(new PerkId(0, perkType), fakePerk);
            }
            finally
            {
                // Reset is in finally so it runs even when localizing throws, pairing with the
                // ApplyModification above.
                fakePerk.Reset();
            }
        }

        /// <summary>
        /// Describes a live perk as it stands, with no temporary copy, and appends decay text after
        /// each value when the definition is decayable.
        /// </summary>
        public static string LocalizeEffect(this IPerk perk)
        {
            return LocalizeEffect(new PerkId(perk.Id, perk.Definition.Type), perk, modification =>
            {
                // Perks that are not decayable add nothing after the value.
                if (!(perk.Definition is IDecayablePerkDefinition decayablePerkDefinition))
                    return string.Empty;

                // A grouped perk scales the decay by its member count, so three grouped perks with
                // decay 0.05 show 0.15 per time unit; a single perk counts as 1.
                var perkCount = perk is IGroupedPerk groupedPerk ? groupedPerk.Count : 1;
                return LocalizePerkDecay(decayablePerkDefinition, modification.EffectType, perkCount);
            });
        }

        /// <summary>
        /// Wraps the event result in a temporary modifiable bound to Modifiers.Journey rather than
        /// the root Modifiers, and keys the lookup by the event's id.
        /// </summary>
        public static string LocalizeEffect(this IModifierJourneyEventEffectResult journeyEventEffectResult)
        {
            var fakePerk = new LocalizableIModifierJourneyEventEffectResult(journeyEventEffectResult,
                Modifiers.Journey);
            fakePerk.ApplyModification();

            try
            {
                return LocalizeEffect(journeyEventEffectResult.Event.Id, fakePerk);
            }
            finally
            {
                fakePerk.Reset();
            }
        }

        /// <summary>
        /// Builds up to two sections: the item's own modifications under the journey header, and
        /// its corresponding tribe perk type under the tribe header, joined by a blank line.
        /// </summary>
        public static string LocalizeEffect(this JourneyItem journeyItem)
        {
            IJourneyItemPerkDefinition journeyItemPerkDefinition;
            try
            {
                // As with perk types, a missing definition yields the item name plus a marker
                // rather than an exception.
                journeyItemPerkDefinition =
                    ModificationLocalizationInstanceHolder.JourneyService.FindJourneyItemPerkDefinitionByType(
                        journeyItem);
            }
            catch (ArgumentException)
            {
                //This happens and excpetion happens when the perk is not in the PerkService but the JourneyItemType exists
                return journeyItem.ToNameLocaKey().Localize() + " [JourneyItemPerkDefinition missing]";
            }

            // The same id instance is used for the temporary perk and for the lookup, so the
            // core's id filter matches its modifications.
            JourneyItemPerkId journeyItemPerkId = new JourneyItemPerkId(1, journeyItem);
            var journeyItemPerk =
                new JourneyItemPerk(journeyItemPerkId, 1, journeyItemPerkDefinition, Modifiers);

            journeyItemPerk.ApplyModification();

            try
            {
                var journeyItemPerkModifications = new StringBuilder();
                string journeyItemLocalization =
                    LocalizeEffect(journeyItemPerkId, journeyItemPerk);
                // The journey header is added only when the item has visible journey
                // modifications, so an item without them shows no empty heading.
                if (!string.IsNullOrEmpty(journeyItemLocalization))
                {
                    journeyItemPerkModifications.Append(
                        $"{JourneyItemEffectsJourneyEffect.Localize().ToBaseDark()}\n" +
                        journeyItemLocalization);
                }

                PerkType? correspondingPerkType = journeyItem.GetCorrespondingPerkType();
                var tribePerkModificationStringBuilder = new StringBuilder();
                // The tribe header is added whenever a corresponding perk type exists, even if
                // that perk's text is empty. The nested call applies and resets its own temporary
                // perk while this journey item perk is still applied.
                if (correspondingPerkType != null)
                {
                    tribePerkModificationStringBuilder.Append(
                        $"{JourneyItemEffectsTribeEffect.Localize().ToBaseDark()}\n" +
                        LocalizeEffect((PerkType)correspondingPerkType));
                }


                // JoinNonEmpty leaves out the blank-line separator when one of the sections is
                // empty.
                return StringExtensions.JoinNonEmpty("\n\n", journeyItemPerkModifications.ToString(),
                    tribePerkModificationStringBuilder.ToString());
            }
            finally
            {
                // Reset waits until both sections are built.
                journeyItemPerk.Reset();
            }
        }

        /// <summary>
        /// timesUnlocked sets how many times the temporary upgrade applies its modifications, so
        /// stacked unlocks can be previewed. A value of 3 runs ApplyModification three times, while
        /// 0 or less applies nothing.
        /// </summary>
        public static string LocalizeEffect(
            this IBuildingUpgradeDefinition buildingUpgradeDefinition,
            int timesUnlocked = 1)
        {
            BuildingUpgrade fakePerk = new BuildingUpgrade(buildingUpgradeDefinition, Modifiers);
            for (int i = 0; i < timesUnlocked; i++)
                fakePerk.ApplyModification();

            try
            {
                // The upgrade type itself is the id the core filters by.
                return LocalizeEffect(buildingUpgradeDefinition.Type, fakePerk);
            }
            finally
            {
                fakePerk.Reset();
            }
        }

        /// <summary>
        /// Reads the live distribution directly, keyed by its definition type; nothing is applied
        /// or reset here.
        /// </summary>
        public static string LocalizeEffect(this IMedicineDistribution medicineDistribution)
        {
            return LocalizeEffect(medicineDistribution.Definition.Type, medicineDistribution);
        }

        /// <summary>
        /// Same apply, render and reset sequence as building upgrades, applied once and keyed by
        /// the spiritual upgrade type.
        /// </summary>
        public static string LocalizedEffect(this ISpiritualUpgradeDefinition spiritualUpgradeDefinition)
        {
            SpiritualUpgrade fakePerk = new SpiritualUpgrade(spiritualUpgradeDefinition, Modifiers);
            fakePerk.ApplyModification();

            try
            {
                return LocalizeEffect(spiritualUpgradeDefinition.Type, fakePerk);
            }
            finally
            {
                fakePerk.Reset();
            }
        }

        /// <summary>
        /// Describes a philosophy through a fully temporary setup: a faction from a fresh
        /// FactionBalancing, a philosophical faction with no agents, and a philosophy with a fixed
        /// Sentiment of 10 and an interval of -1. Only the definition, type, IsInDominantAxis and
        /// toleranceFunc come from the caller.
        /// </summary>
        public static string LocalizedMaxEffect(
            this IPhilosophy philosophy,
            QuadrantId quadrantId,
            Func<int> toleranceFunc)
        {
            //Implicit cast to float is intended.
            var definition = philosophy.Definition;

            //Mock a faction for now.
            var fakeFaction = new Faction(
                new FactionBalancing(),
                definition.Type.ToFaction()
            );

            // The agent supplier returns a new empty list on every call, so the temporary faction
            // has no members.
            var fakePhilosophicalFaction = new PhilosophicalFaction(
                fakeFaction,
                definition.Type,
                quadrantId,
                () => new List<Agent>()
            );

            //Mock philosophy
            IPhilosophy fakePhilosophy = new Philosophy(
                definition.Type,
                fakePhilosophicalFaction,
                definition,
                Modifiers,
                -1,
                toleranceFunc
            )
            { Sentiment = 10, IsInDominantAxis = philosophy.IsInDominantAxis };
            fakePhilosophy.ApplyModification();

            try
            {
                // Quadrant restriction lines are left out, and the default mustHaveEffect keeps
                // only modifications that have an effect.
                return LocalizeEffect(philosophy.Type, fakePhilosophy,
                    showQuadrantSpecificEffects: false);
            }
            finally
            {
                fakePhilosophy.Reset();
            }
        }

        /// <summary>
        /// Copies the live philosophy's type, faction, definition and change interval but not its
        /// Sentiment, so the new object's own initial sentiment drives the values.
        /// </summary>
        public static string LocalizedEffect(this IPhilosophy philosophy, Func<int> toleranceFunc)
        {
            //Implicit cast to float is intended.
            IPhilosophy fakePhilosophy = new Philosophy(
                philosophy.Type,
                philosophy.Faction,
                philosophy.Definition,
                Modifiers,
                philosophy.SentimentChangeIntervalInTicks,
                toleranceFunc
            )
            { IsInDominantAxis = philosophy.IsInDominantAxis };

            fakePhilosophy.ApplyModification();

            try
            {
                // With both flags false, modifications without effect are kept and quadrant
                // restriction lines are omitted.
                return LocalizeEffect(philosophy.Type, fakePhilosophy, false, false);
            }
            finally
            {
                fakePhilosophy.Reset();
            }
        }

        /// <summary>
        /// Copies the live tolerance value and change costs into a temporary Tolerance bound to the
        /// shared Modifiers.
        /// </summary>
        public static string LocalizeEffect(this ITolerance tolerance)
        {
            //Implicit cast to float is intended.
            var fakeTolerance = new Tolerance(
                Modifiers,
                tolerance.Value,
                tolerance.ChangeBaseCosts
            );
            fakeTolerance.ApplyModification();

            try
            {
                // The temporary tolerance is both the modifiable and the id, so only modifications
                // registered under that object are listed. Modifications without effect are kept.
                return LocalizeEffect(fakeTolerance, fakeTolerance, false);
            }
            finally
            {
                fakeTolerance.Reset();
            }
        }

        /// <summary>
        /// Same pattern as tolerance: the temporary Stability is both the source and the id for the
        /// core.
        /// </summary>
        public static string LocalizeEffect(this IStability stability)
        {
            //Implicit cast to float is intended.
            var fakeStability = new Stability(
                Modifiers,
                stability.Value,
                stability.ChangeBaseCosts
            );
            fakeStability.ApplyModification();

            try
            {
                return LocalizeEffect(fakeStability, fakeStability, false);
            }
            finally
            {
                fakeStability.Reset();
            }
        }

        /// <summary>
        /// Core overload with no extra text after each modification.
        /// </summary>
        private static string LocalizeEffect(object id, IModifiable modifiable, bool mustHaveEffect = true,
            bool showQuadrantSpecificEffects = true)
        {
            return LocalizeEffect(id, modifiable, _ => string.Empty, mustHaveEffect, showQuadrantSpecificEffects);
        }

        /// <summary>
        /// Builds the text group by group. For each entry of modifiable.Modifications it takes the
        /// modifications matching id and skips those that are not player-facing. It writes the
        /// modifier name once per group, then a "- " line for each restriction kind, then ": ", the
        /// value, and effectAddition's text. Enabling effects add no value text here because
        /// LocalizeValue gets displayEnabling false.
        /// </summary>
        private static string LocalizeEffect(object id, IModifiable modifiable, Func<Modification, string> effectAddition, bool mustHaveEffect = true,
            bool showQuadrantSpecificEffects = true)
        {
            var sb = new StringBuilder();
            // True when the last modification written ended with a restriction line. It carries
            // across groups to add the extra separating newline.
            bool summedUpNewLine = false;

            foreach (var modifications in modifiable.Modifications)
            {
                // A group that follows restriction lines starts after an extra newline.
                if (summedUpNewLine)
                    sb.Append("\n");

                // Both reset for each group. The first stops the modifier name from repeating, and
                // the second records whether a restriction line was already opened in this group.
                var idAppendedInCurrentLine = string.Empty;
                var lastAppendedRestriction = string.Empty;
                // mustHaveEffect passes through to FindAllById and decides whether modifications
                // without effect are included.
                foreach (var modification in modifications.FindAllById(id, mustHaveEffect))
                {
                    // NotPlayerFacing must be filtered out here because Localize(float, ...)
                    // throws for that trend.
                    if (modification.EffectTrend == ModificationEffectTrend.NotPlayerFacing)
                        continue;

                    if (!sb.Equals(string.Empty))
                    {
                        sb.Append("\n");

                        // In case the upper modification had QuadrantRestrictions we need to add another \n
                        if (!summedUpNewLine && (modification.QuadrantRestrictions.Count > 0 && showQuadrantSpecificEffects
                                                 || modification.WaterLevelRestrictions.Count > 0))
                        {
                            sb.Append("\n");
                        }
                    }

                    // Cleared after the separator check, so the current modification's
                    // restrictions decide the state seen by the next one.
                    summedUpNewLine = false;

                    // Only the first modification in a group writes its modifier name. Later ones
                    // in the same group continue under it even if their ModifierId differs.
                    if (idAppendedInCurrentLine == string.Empty)
                    {
                        sb.Append(modification.ModifierId.Localize());
                        idAppendedInCurrentLine = modification.ModifierId.Localize();
                    }

                    // Quadrant restrictions show only when showQuadrantSpecificEffects is true;
                    // water, faction and employment restrictions below are always shown.
                    if (modification.QuadrantRestrictions.Count > 0 && showQuadrantSpecificEffects)
                    {
                        // Restricted entries are joined by localized name, so two quadrants give
                        // "- A, B".
                        string restrictionToString = string.Join(", ",
                            modification.QuadrantRestrictions.Select(quadrant =>
                                quadrant.ToNameLocaKey().Localize()));

                        // Only the first restriction written in a group goes on a new line; later
                        // ones follow directly after the previous text.
                        if (string.IsNullOrEmpty(lastAppendedRestriction))
                            sb.Append("\n");

                        sb.Append("- " + restrictionToString);

                        lastAppendedRestriction = restrictionToString;
                        summedUpNewLine = true;
                    }

                    if (modification.WaterLevelRestrictions.Count > 0)
                    {
                        string restrictionToString = string.Join(", ",
                            modification.WaterLevelRestrictions.Select(waterLevel =>
                                waterLevel.ToNameLocaKey().Localize()));

                        if (lastAppendedRestriction.Equals(string.Empty))
                            sb.Append("\n");

                        sb.Append("- " + restrictionToString);

                        lastAppendedRestriction = restrictionToString;
                        summedUpNewLine = true;
                    }

                    if (modification.FactionRestrictions.Count > 0)
                    {
                        string restrictionToString = string.Join(", ",
                            modification.FactionRestrictions.Select(faction =>
                                faction.ToNameLocaKey().Localize()));

                        if (lastAppendedRestriction.Equals(string.Empty))
                            sb.Append("\n");

                        sb.Append("- " + restrictionToString);

                        lastAppendedRestriction = restrictionToString;
                        summedUpNewLine = true;
                    }

                    if (modification.EmploymentRestrictions.Count > 0)
                    {
                        string restrictionToString = string.Join(", ",
                            modification.EmploymentRestrictions.Select(employment =>
                                employment.ToNameLocaKey().Localize()));

                        if (lastAppendedRestriction.Equals(string.Empty))
                            sb.Append("\n");

                        sb.Append("- " + restrictionToString);

                        lastAppendedRestriction = restrictionToString;
                        summedUpNewLine = true;
                    }

                    // The colon is written only when the modification reports a value.
                    if (modification.HasValue)
                        sb.Append(": ");
                    // A factor of 1 shows the raw value. effectAddition lets the IPerk overload
                    // append decay text.
                    sb.Append(LocalizeValue(modification, 1, false) + effectAddition(modification));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Renders a flat list with one line per player-facing modification, labelled by the
        /// runtime type of its Id. Numeric values are scaled by factor, and enabling effects show
        /// the modifier name as their value.
        /// </summary>
        public static string Localize(this IEnumerable<Modification> modifications, int factor = 1)
        {
            var sb = new StringBuilder();

            foreach (var modification in modifications)
            {
                if (modification.EffectTrend == ModificationEffectTrend.NotPlayerFacing)
                    continue;

                if (!sb.Equals(string.Empty))
                    sb.Append("\n");

                // Pattern matching on the Id picks the label. ITolerance and IStability match the
                // objects themselves, since those objects serve as ids.
                switch (modification.Id)
                {
                    case PerkId perkId:
                        sb.Append(LocalizePerk(perkId, LocalizeValue(modification, factor), modification.EffectType));
                        break;
                    case BuildingUpgradeType buildingUpgradeType:
                        sb.Append(LocalizeBuildingUpgrade(buildingUpgradeType, LocalizeValue(modification, factor)));
                        break;
                    case SpiritualUpgradeType spiritualUpgradeType:
                        sb.Append(LocalizeSpiritualUpgrade(spiritualUpgradeType, LocalizeValue(modification, factor)));
                        break;
                    case PhilosophyType philosophyType:
                        sb.Append(LocalizePhilosophyType(philosophyType, LocalizeValue(modification, factor)));
                        break;
                    case ITolerance:
                        sb.Append(LocalizeTolerance(LocalizeValue(modification, factor)));
                        break;
                    case IStability:
                        sb.Append(LocalizeStability(LocalizeValue(modification, factor)));
                        break;
                    case JourneyEventId journeyEventId:
                        sb.Append(LocalizeJourneyEvent(journeyEventId, LocalizeValue(modification, factor)));
                        break;
                    case JourneyItemPerkId journeyItemPerkId:
                        sb.Append(LocalizeJourneyItemPerk(journeyItemPerkId, LocalizeValue(modification, factor)));
                        break;
                    case MedicineConsumptionType medicineConsumptionType:
                        sb.Append(LocalizeMedicineEffectType(medicineConsumptionType,
                            LocalizeValue(modification, factor)));
                        break;
                    case FactionType factionType:
                        sb.Append(LocalizeFactionType(factionType, LocalizeValue(modification, factor)));
                        break;
                    case MonumentDistrictType monumentDistrictType:
                        sb.Append(LocalizeMonumentDistrictType(monumentDistrictType,
                            LocalizeValue(modification, factor)));
                        break;
                    // Unknown id types still produce a line, labelled with the raw type name, and
                    // a warning is logged.
                    default:
                        Logger.LogWarning($"{modification.Id.GetType()} IS NOT LOCALIZED");
                        sb.Append($"{modification.Id.GetType()}: {LocalizeValue(modification, factor)}");
                        break;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Formats a modification's value. Enabling effects give the modifier name or nothing.
        /// Floats and ints are multiplied by factor, formatted by effect type, and colored by
        /// effect trend.
        /// </summary>
        private static string LocalizeValue(Modification modification, int factor, bool displayEnabling = true)
        {
            if (modification.EffectType == ModificationEffectType.Enabling)
            {
                if (!displayEnabling)
                    return string.Empty;

                return modification.ModifierId.Localize();
            }

            // Value() is evaluated here, so it reflects the modifier state at the moment of the
            // call.
            var value = modification.Value();

            string valueString;

            switch (value)
            {
                case float floatVal:
                {
                    switch (modification.EffectType)
                    {
                        case ModificationEffectType.Additive:
                            // Additive floats use two decimals, so 1.5 with factor 2 gives 3.00.
                            valueString = Localize(floatVal * factor, modification.EffectTrend, "0.00");
                            break;
                        case ModificationEffectType.Multiplicative:
                            // Multiplicative floats use a percent format, which multiplies by 100:
                            // 0.25 shows as 25% and 0.125 as 12.5%.
                            valueString = Localize(floatVal * factor,
                                modification.EffectTrend, GetPercentageFormatBasedOnDecimalPlace(floatVal * factor));
                            break;
                        // Any other effect type throws.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                }
                //VERY BAD, only here for the level ups
                case int intVal:
                {
                    switch (modification.EffectType)
                    {
                        case ModificationEffectType.Additive:
                            // Ints pass to the float overload by implicit conversion. Additive
                            // ones show as whole numbers, so 2 with factor 3 gives 6.
                            valueString = Localize(intVal * factor, modification.EffectTrend, "0");
                            break;
                        case ModificationEffectType.Multiplicative:
                            // Multiplicative ints use "0%", so 1 shows as 100%.
                            valueString = Localize(intVal * factor, modification.EffectTrend, "0%");
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                }
                default:
                    // Any value type other than float or int throws.
                    throw new ArgumentException("Only int, float and bool are supported");
            }

            return valueString;
        }

        /// <summary>
        /// Picks one decimal place when the value has a digit beyond whole percents. For 0.125 the
        /// remainder modulo 0.01 is about 0.005, at least 0.001, so "0.0%" gives 12.5%. For 0.25
        /// the remainder is near zero, so "0%" gives 25%.
        /// </summary>
        private static string GetPercentageFormatBasedOnDecimalPlace(float value)
        {
            //e.g. float value is 20.3599 or 30.0001 and should be displayed as 0.0%
            if (value % 0.01f >= 0.001f)
            {
                return "0.0%";
            }

            return "0%";
        }

        /// <summary>
        /// Maps the trend to a coloring helper: normal coloring, inverted coloring where negative
        /// is good, and the positive style for neutral values.
        /// </summary>
        private static string Localize(float value, ModificationEffectTrend effectTrend, string format)
        {
            switch (effectTrend)
            {
                case ModificationEffectTrend.PositiveIsGood:
                    return value.Colorize(format);
                case ModificationEffectTrend.NegativeIsGood:
                    return value.ColorizeInverted(format);
                case ModificationEffectTrend.Neutral:
                    return value.ColorizePositive(format);
                // Any other trend, NotPlayerFacing included, throws, which is why callers skip
                // those modifications first.
                default:
                    throw new ArgumentOutOfRangeException(nameof(effectTrend), effectTrend,
                        "Loca for effect trend is not defined");
            }
        }

        /// <summary>
        /// Labels a perk modification by looking up all live perks of its type. If there are none,
        /// only the name and value are shown.
        /// </summary>
        private static string LocalizePerk(
            PerkId perkId,
            string localizedValue,
            ModificationEffectType effectType
        )
        {
            var perks =
                ModificationLocalizationInstanceHolder.PerkService.FindAllByType(perkId.Type).ToList();
            if (perks.Count == 0)
                return $"{perkId.Type.ToNameLocaKey().Localize()}: {localizedValue}";

            // Several perks of one type are wrapped in a GroupedPerk so its definition is read
            // once, while the decay is scaled by the full count.
            IPerk perk = perks.Count <= 1 ? perks[0] : new GroupedPerk(perks);
            string localizedDecayInfo = perk.Definition is IDecayablePerkDefinition decayable
                ? LocalizePerkDecay(decayable, effectType, perks.Count)
                : string.Empty;

            return $"{perk.Definition.Type.ToNameLocaKey().Localize()}: {localizedValue}{localizedDecayInfo}";
        }

        /// <summary>
        /// JoinNonEmpty leaves out the separator when either part is empty.
        /// </summary>
        private static string LocalizeBuildingUpgrade(BuildingUpgradeType type, string localizedValue)
        {
            return StringExtensions.JoinNonEmpty(": ", type.ToNameLocaKey().Localize(), localizedValue);
        }

        private static string LocalizeSpiritualUpgrade(SpiritualUpgradeType type, string localizedValue)
        {
            return StringExtensions.JoinNonEmpty(": ", type.ToNameLocaKey().Localize(), localizedValue);
        }

        private static string LocalizePhilosophyType(PhilosophyType type, string localizedValue)
        {
            return StringExtensions.JoinNonEmpty(": ", type.ToNameLocaKey().Localize(), localizedValue);
        }

        /// <summary>
        /// Tolerance and stability lines use the tribe attribute name, not anything taken from the
        /// modification.
        /// </summary>
        private static string LocalizeTolerance(string localizedValue)
        {
            return $"{TribeAttributeType.Tolerance.ToNameLocaKey().Localize()}: {localizedValue}";
        }

        private static string LocalizeStability(string localizedValue)
        {
            return $"{TribeAttributeType.Stability.ToNameLocaKey().Localize()}: {localizedValue}";
        }

        private static string LocalizeJourneyItemPerk(JourneyItemPerkId journeyItemPerkId, string localizedValue)
        {
            return $"{journeyItemPerkId.Type.ToNameLocaKey().Localize()}: {localizedValue}";
        }

        private static string LocalizeMedicineEffectType(MedicineConsumptionType medicineConsumptionType,
            string localizedValue)
        {
            return $"{medicineConsumptionType.ToNameLocaKey().Localize()}: {localizedValue}";
        }

        /// <summary>
        /// Journey events use their title key, not a name key.
        /// </summary>
        private static string LocalizeJourneyEvent(JourneyEventId journeyEventId, string localizedValue)
        {
            return $"{journeyEventId.ToTitleLocaKey().Localize()}: {localizedValue}";
        }

        private static string LocalizeFactionType(FactionType factionType, string localizedValue)
        {
            return $"{factionType.ToNameLocaKey().Localize()}: {localizedValue}";
        }

        private static string LocalizeMonumentDistrictType(MonumentDistrictType monumentDistrictType,
            string localizedValue)
        {
            return $"{monumentDistrictType.ToNameLocaKey().Localize()}: {localizedValue}";
        }

        /// <summary>
        /// Formats the decay text appended after a perk value. With DecayPerTimeUnit 0.05 and two
        /// perks, a multiplicative effect shows a colorized -10%, while an additive one shows an
        /// uncolored -0.10.
        /// </summary>
        private static string LocalizePerkDecay(IDecayablePerkDefinition decayable,
            ModificationEffectType effectType, int numberOfPerks)
        {
            //Decay should be displayed with the sign flipped
            string localizedDecayValue = effectType switch
            {
                ModificationEffectType.Additive => (-decayable.DecayPerTimeUnit * numberOfPerks).ToString("0.00"),
                ModificationEffectType.Multiplicative => (-decayable.DecayPerTimeUnit * numberOfPerks).Colorize("0%"),
                _ => string.Empty
            };

            // The time unit is the definition's decay interval in ticks, written out exactly.
            string localizedDecayTime = TimeLocalisationExtensions.LocalizeExact(decayable.DecayTimeInTicks);

            // Two leading spaces separate the decay from the value before it, and the whole suffix
            // is styled dark.
            return $"  {localizedDecayValue} / {localizedDecayTime}".ToBaseDark();
        }
    }
}
