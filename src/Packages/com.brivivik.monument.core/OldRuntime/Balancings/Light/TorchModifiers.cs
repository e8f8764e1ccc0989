/*
 * Keeps serialized intensity and radius offsets, and reads each one through its own modifications
 * object whose Calculate receives the stored base value every time the offset property is read.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Light
{
    [Serializable]
    public class TorchModifiers
    {
        [SerializeField]
        private int lightIntensityOffset = 0;

        [SerializeField]
        private int radiusOffset = 0;

        /// <summary>
        /// Neither modifications object has an initializer here; the protected setters let only
        /// this class or a subclass assign them, and the offset properties call Calculate on them
        /// directly.
        /// </summary>
        public ISinglePropertyIntModifications LightModifications { get; protected set; }

        public ISinglePropertyIntModifications RadiusModifications { get; protected set; }

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int LightIntensityOffset => LightModifications.Calculate(lightIntensityOffset);

        [Additive(ModificationEffectTrend.PositiveIsGood)]
        public int RadiusOffset => RadiusModifications.Calculate(radiusOffset);
    }
}
