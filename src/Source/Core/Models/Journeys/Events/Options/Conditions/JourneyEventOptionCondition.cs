/*
 * Gives every configurable option condition a serialized isBlue flag and leaves the real test,
 * IsFulfilled against the current journey state, to subclasses. The extension class turns a
 * JourneyEventOptionConditionId into behaviour. GetCondition looks the id up in a conditions set.
 * IsNeedRelated and ToNeedEmoticon single out the four need ids, so a caller can show the matching
 * need icon.
 */
using System;
using RALVALOR.Core.Models.Journeys.Events.Options.Conditions.Instances;
using RALVALOR.Core.Models.ResourceStorages;
using UnityEngine;

namespace RALVALOR.Core.Models.Journeys.Events.Options.Conditions
{
    [Serializable]
    public abstract class JourneyEventOptionCondition : IJourneyEventOptionCondition
    {
        /// <summary>
        /// Set per condition in the inspector and only read through IsBlue; it is private, so
        /// subclasses cannot change it.
        /// </summary>
        [SerializeField]
        private bool isBlue;

        public abstract bool IsFulfilled(IJourneyState journeyState);

        public bool IsBlue => isBlue;
    }

    public static class JourneyEventOptionConditionIdExtensions
    {
        /// <summary>
        /// None gets the shared always-true instance and never reads conditions. Every other listed
        /// id returns the matching property of the passed set, so thresholds come from that set's
        /// serialized objects. An id with no arm throws ArgumentOutOfRangeException, so a new enum
        /// value needs an arm here and a property on IJourneyEventOptionConditions.
        /// </summary>
        public static IJourneyEventOptionCondition GetCondition(this JourneyEventOptionConditionId id, IJourneyEventOptionConditions conditions)
        {
            return id switch
            {
                JourneyEventOptionConditionId.None => NoneJourneyEventOptionCondition.Instance,
                JourneyEventOptionConditionId.LotsOfWood => conditions.LotsOfWood,
                JourneyEventOptionConditionId.LotsOfFood => conditions.LotsOfFood,
                JourneyEventOptionConditionId.AtLeastTwoExplorers => conditions.AtLeastTwoExplorers,
                JourneyEventOptionConditionId.AtLeastThreeExplorers => conditions.AtLeastThreeExplorers,
                JourneyEventOptionConditionId.AtMostTwoExplorers => conditions.AtMostTwoExplorers,
                JourneyEventOptionConditionId.HasGreenMedicine => conditions.HasGreenMedicine,
                JourneyEventOptionConditionId.HasYellowMedicine => conditions.HasYellowMedicine,
                JourneyEventOptionConditionId.HasRedMedicine => conditions.HasRedMedicine,
                JourneyEventOptionConditionId.SmallAmountOfFood => conditions.SmallAmountOfFood,
                JourneyEventOptionConditionId.SmallAmountOfWood => conditions.SmallAmountOfWood,
                JourneyEventOptionConditionId.HasMaxOfFood => conditions.HasMaxOfFood,
                JourneyEventOptionConditionId.HasMaxOfWood => conditions.HasMaxOfWood,
                JourneyEventOptionConditionId.SmallAmountOfStone => conditions.SmallAmountOfStone,
                JourneyEventOptionConditionId.HasAnyJourneyItem => conditions.HasAnyJourneyItem,
                JourneyEventOptionConditionId.HighSleepNeed => conditions.HighSleepNeed,
                JourneyEventOptionConditionId.HighFoodNeed => conditions.HighFoodNeed,
                JourneyEventOptionConditionId.HighSocialNeed => conditions.HighSocialNeed,
                JourneyEventOptionConditionId.HighSpiritualNeed => conditions.HighSpiritualNeed,
                _ => throw new ArgumentOutOfRangeException(nameof(id), id, null)
            };
        }

        /// <summary>
        /// Handles exactly the four ids that IsNeedRelated reports as true and throws for any
        /// other, so guard calls with IsNeedRelated; the two switches must list the same ids.
        /// </summary>
        public static string ToNeedEmoticon(this JourneyEventOptionConditionId id)
        {
            return id switch
            {
                JourneyEventOptionConditionId.HighFoodNeed => Emoticon.NeedFood.ToSprite(),
                JourneyEventOptionConditionId.HighSleepNeed => Emoticon.NeedSleep.ToSprite(),
                JourneyEventOptionConditionId.HighSocialNeed => Emoticon.NeedSocial.ToSprite(),
                JourneyEventOptionConditionId.HighSpiritualNeed => Emoticon.NeedSpiritual.ToSprite(),
                _ => throw new ArgumentOutOfRangeException(nameof(id), id, null)
            };
        }

        /// <summary>
        /// Non-need ids, None included, fall through to false rather than throwing.
        /// </summary>
        public static bool IsNeedRelated(this JourneyEventOptionConditionId id)
        {
            return id switch
            {
                JourneyEventOptionConditionId.HighFoodNeed => true,
                JourneyEventOptionConditionId.HighSleepNeed => true,
                JourneyEventOptionConditionId.HighSocialNeed => true,
                JourneyEventOptionConditionId.HighSpiritualNeed => true,
                _ => false
            };
        }
    }
}
