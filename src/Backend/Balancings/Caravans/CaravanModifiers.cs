/*
 * Holds the modifiers for one caravan type: a serialized base multiplier for movement time plus
 * torch modifiers, both tied to the type given at construction. Reading MovementTimeMultiplier
 * passes the base value to its modifications object on every read, so the result reflects whatever
 * that object holds at that moment.
 */
using System;
using System.Linq.Expressions;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Balancings.Light;
using RALVALOR.Core.Models.Caravan;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Caravans
{
    [Serializable]
    public class CaravanModifiers
    {
        [SerializeField]
        private float movementTimeMultiplier = 1f;
        [SerializeField]
        private TorchModifiers torchModifiers;
        
        [Multiplicative(ModificationEffectTrend.NegativeIsGood)]
        public float MovementTimeMultiplier => MovementTimeModifications.Calculate(movementTimeMultiplier);

        public TorchModifiers TorchModifiers => torchModifiers;
        
        public ISinglePropertyFloatModifications MovementTimeModifications { get; }
        
        public CaravanModifiers(CaravanType type)
        {
            // The torch modifiers are built for the same caravan type, so their light
            // modifications are keyed by it too.
            torchModifiers = new CaravanTorchModifiers(type);

            // Registered under TravelTime and this caravan type, naming MovementTimeMultiplier
            // with a selector back to it.
            MovementTimeModifications = new SinglePropertyFloatModifications<CaravanModifiers>(
                CaravanAttributeType.TravelTime, type, nameof(MovementTimeMultiplier),
                m => m.MovementTimeMultiplier);
        }
    }
}
