/*
 * Holds modifiable flags for how an agent looks: five body replacements and one augmentation. Each
 * effective flag is its serialized base passed through a private modifications object.
 * Replacements and Augmentations turn the effective flags into the matching enum values. The Get
 * methods and AllModifications give outside code the modifications objects themselves, so effects
 * can be applied or inspected without access to the private properties.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Agents.Variations;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Variation
{
    [Serializable]
    public class AgentVariationModifiers
    {
        /// <summary>
        /// Base values of the flags, all false unless set in the inspector.
        /// </summary>
        [Header("Replacements")]
        [SerializeField]
        private bool yellowLowerArmsReplacement;

        [SerializeField]
        private bool yellowFullBodyReplacement;
        
        [SerializeField]
        private bool greenTattoosBodyReplacement;
        
        [SerializeField]
        private bool insaneEyesBodyReplacement;
        
        [SerializeField]
        private bool sickBodyReplacement;
        
        /// <summary>
        /// Base value of the single augmentation flag.
        /// </summary>
        [Header("Augmentations")]
        [SerializeField]
        private bool yellowMushroomOnShoulderAugmentation;
        
        /// <summary>
        /// These modifications objects take only a property name and a selector, with no category
        /// or attribute type. Outside code reaches them only through the Get methods and
        /// AllModifications.
        /// </summary>
        private IBoolModifications YellowLowerArmsReplacementModifications { get; } = new BoolModifications<AgentVariationModifiers>(
            nameof(YellowLowerArmsReplacement),
            m => m.YellowLowerArmsReplacement);
        private IBoolModifications YellowFullBodyReplacementModifications { get; } = new BoolModifications<AgentVariationModifiers>(
            nameof(YellowFullBodyReplacement),
            m => m.YellowFullBodyReplacement);
        private IBoolModifications GreenTattoosBodyReplacementModifications { get; } = new BoolModifications<AgentVariationModifiers>(
            nameof(GreenTattoosBodyReplacement),
            m => m.GreenTattoosBodyReplacement);
        private IBoolModifications InsaneEyesBodyReplacementModifications { get; } = new BoolModifications<AgentVariationModifiers>(
            nameof(InsaneEyesBodyReplacement),
            m => m.InsaneEyesBodyReplacement);
        private IBoolModifications SickBodyReplacementModifications { get; } = new BoolModifications<AgentVariationModifiers>(
            nameof(SickBodyReplacement),
            m => m.SickBodyReplacement);
        private IBoolModifications YellowMushroomOnShoulderAugmentationModifications { get; } = new BoolModifications<AgentVariationModifiers>(
            nameof(YellowMushroomOnShoulderAugmentation),
            m => m.YellowMushroomOnShoulderAugmentation);

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool YellowLowerArmsReplacement => YellowLowerArmsReplacementModifications.Calculate(yellowLowerArmsReplacement);

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool YellowFullBodyReplacement => YellowFullBodyReplacementModifications.Calculate(yellowFullBodyReplacement);

        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool GreenTattoosBodyReplacement => GreenTattoosBodyReplacementModifications.Calculate(greenTattoosBodyReplacement);
        
        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool InsaneEyesBodyReplacement => InsaneEyesBodyReplacementModifications.Calculate(insaneEyesBodyReplacement);
        
        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool SickBodyReplacement => SickBodyReplacementModifications.Calculate(sickBodyReplacement);

        /// <summary>
        /// A lazy iterator, so every enumeration recalculates each modified flag. It yields the
        /// enabled replacements in fixed declaration order. If none are enabled the sequence is
        /// empty. Example: only Sick and Green_Tattoos enabled yields Green_Tattoos, then Sick.
        /// </summary>
        public IEnumerable<AgentBodyReplacement> Replacements
        {
            get
            {
                if (YellowLowerArmsReplacement)
                    yield return AgentBodyReplacement.Yellow_LowerArms;
                if (YellowFullBodyReplacement)
                    yield return AgentBodyReplacement.Yellow_FullBody;
                if (GreenTattoosBodyReplacement)
                    yield return AgentBodyReplacement.Green_Tattoos;
                if (InsaneEyesBodyReplacement)
                    yield return AgentBodyReplacement.Insane_Eyes;
                if (SickBodyReplacement)
                    yield return AgentBodyReplacement.Sick;
            }
        }
        
        /// <summary>
        /// Returns the modifications object for a replacement so callers can change that flag. An
        /// unlisted value throws ArgumentOutOfRangeException.
        /// </summary>
        public IBoolModifications GetBodyReplacement(AgentBodyReplacement augmentation) => augmentation switch
        {
            AgentBodyReplacement.Yellow_LowerArms => YellowLowerArmsReplacementModifications,
            AgentBodyReplacement.Yellow_FullBody => YellowFullBodyReplacementModifications,
            AgentBodyReplacement.Green_Tattoos => GreenTattoosBodyReplacementModifications,
            AgentBodyReplacement.Insane_Eyes => InsaneEyesBodyReplacementModifications,
            AgentBodyReplacement.Sick => SickBodyReplacementModifications,
            _ => throw new ArgumentOutOfRangeException(nameof(augmentation), augmentation, null)
        };
        
        [Enabling(ModificationEffectTrend.NotPlayerFacing)]
        public bool YellowMushroomOnShoulderAugmentation => YellowMushroomOnShoulderAugmentationModifications.Calculate(yellowMushroomOnShoulderAugmentation);
        
        /// <summary>
        /// Yields all six modifications objects, including the augmentation, in an order different
        /// from Replacements. Anything added to the class has to be added here as well to be
        /// included.
        /// </summary>
        public IEnumerable<IModifications> AllModifications
        {
            get
            {
                yield return YellowLowerArmsReplacementModifications;
                yield return YellowFullBodyReplacementModifications;
                yield return YellowMushroomOnShoulderAugmentationModifications;
                yield return GreenTattoosBodyReplacementModifications;
                yield return InsaneEyesBodyReplacementModifications;
                yield return SickBodyReplacementModifications;
            }
        }
        
        /// <summary>
        /// Yields Yellow_MushroomOnShoulder only when its modified flag is true, and is empty
        /// otherwise. Like Replacements, it is recalculated on each enumeration.
        /// </summary>
        public IEnumerable<AgentAugmentation> Augmentations
        {
            get
            {
                if (YellowMushroomOnShoulderAugmentation)
                    yield return AgentAugmentation.Yellow_MushroomOnShoulder;
            }
        }
        
        /// <summary>
        /// Augmentation counterpart of GetBodyReplacement. Only one value is handled, and any other
        /// throws.
        /// </summary>
        public IBoolModifications GetAugmentation(AgentAugmentation augmentation) => augmentation switch
        {
            AgentAugmentation.Yellow_MushroomOnShoulder => YellowMushroomOnShoulderAugmentationModifications,
            _ => throw new ArgumentOutOfRangeException(nameof(augmentation), augmentation, null)
        };
    }
}
