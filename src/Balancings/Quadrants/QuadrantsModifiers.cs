/*
 * Holds modifiable quadrant values: a multiplier on influence costs and two integer counts for
 * outposts. Each is computed on read by passing its serialized base to a modifications object
 * keyed by a tribe attribute type. Unlike the other modifier classes here, the modifications
 * objects are public fields rather than get-only properties, so other code can replace them.
 */
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Tribe;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Balancings.Quadrants
{
    [System.Serializable]
    public class QuadrantsModifiers
    {
        [Header("General")]
        [SerializeField] private float influenceCostMultiplier = 1f;
        /// <summary>
        /// Both counts default to 0 unless serialized data sets them.
        /// </summary>
        [SerializeField] private int adjacentQuadrantSectorsRevealedOnOutpostSetup;
        /// <summary>
        /// The serialized field name differs from its property,
        /// AgentsImmigratedInOutpostsPerFiveDays, and renaming the field would drop stored values.
        /// </summary>
        [SerializeField] private int outpostAgentsImmigratedPerFiveDays;
        
        /// <summary>
        /// Marked NegativeIsGood, so a result below the base, for example 0.8 instead of 1, is
        /// rated as an improvement.
        /// </summary>
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float InfluenceCostMultiplier => InfluenceCostMultiplierModifications.Calculate(influenceCostMultiplier);
        
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int AdjacentQuadrantSectorsRevealedOnOutpostSetup => AdjacentQuadrantSectorsRevealedOnOutpostSetupModifications.Calculate(adjacentQuadrantSectorsRevealedOnOutpostSetup);
        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int AgentsImmigratedInOutpostsPerFiveDays => AgentsImmigratedInOutpostsPerFiveDaysModifications.Calculate(outpostAgentsImmigratedPerFiveDays);

        public ISinglePropertyFloatModifications InfluenceCostMultiplierModifications = 
            new SinglePropertyFloatModifications<QuadrantsModifiers>(
                TribeAttributeType.QuadrantUnlockCost,
                nameof(InfluenceCostMultiplier),
                m => m.InfluenceCostMultiplier);
        
        public ISinglePropertyIntModifications AdjacentQuadrantSectorsRevealedOnOutpostSetupModifications = 
            new SinglePropertyIntModifications<QuadrantsModifiers>(
                TribeAttributeType.AdjacentQuadrantSectorsRevealedOnOutpostSetup,
                nameof(AdjacentQuadrantSectorsRevealedOnOutpostSetup),
                m => m.AdjacentQuadrantSectorsRevealedOnOutpostSetup);
        
        public ISinglePropertyIntModifications AgentsImmigratedInOutpostsPerFiveDaysModifications = 
            new SinglePropertyIntModifications<QuadrantsModifiers>(
                TribeAttributeType.AgentsImmigratedInOutpostsPerFiveDays,
                nameof(AgentsImmigratedInOutpostsPerFiveDays),
                m => m.AgentsImmigratedInOutpostsPerFiveDays);
    }
}
