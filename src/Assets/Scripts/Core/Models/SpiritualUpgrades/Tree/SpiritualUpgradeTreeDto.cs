/*
 * Holds the saved state of one upgrade tree, keyed by tree type. That state is its spiritual
 * points, the chosen and dismissed upgrades, up to two pending options, the free upgrade count and
 * the enabled flag. Each optional option is stored as a bool flag plus a plain value, and the
 * nullable properties rebuild it from these.
 */
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Tree
{
    [System.Serializable]
    public class SpiritualUpgradeTreeDto : IDto<SpiritualUpgradeTreeType>
    {
        [SerializeField]
        private SpiritualUpgradeTreeType id;
        [SerializeField]
        private float spiritualPoints;

        [SerializeField]
        private List<SpiritualUpgradeType> chosenUpgrades;
        [SerializeField]
        private List<SpiritualUpgradeType> dismissedUpgrades;
        [SerializeField]
        private bool hasFirstOption;
        [SerializeField]
        private SpiritualUpgradeType firstOption;
        [SerializeField]
        private bool hasSecondOption;
        [SerializeField]
        private SpiritualUpgradeType secondOption;
        [SerializeField]
        private int freeUpgrades;
        [SerializeField]
        private bool enabled;

        public SpiritualUpgradeTreeType Id => id;
        public float SpiritualPoints => spiritualPoints;
        public IList<SpiritualUpgradeType> ChosenUpgrades => chosenUpgrades;
        public IList<SpiritualUpgradeType> DismissedUpgrades => dismissedUpgrades;
        public SpiritualUpgradeType? FirstOption => hasFirstOption ? (SpiritualUpgradeType?)firstOption : null;
        public SpiritualUpgradeType? SecondOption => hasSecondOption ? (SpiritualUpgradeType?)secondOption : null;
        public int FreeUpgrades => freeUpgrades;
        public bool Enabled => enabled;

        /// <summary>
        /// Leaves every field at its default, so the lists stay null until something fills them.
        /// </summary>
        public SpiritualUpgradeTreeDto()
        {
        }

        public SpiritualUpgradeTreeDto(SpiritualUpgradeTreeType id, float spiritualPoints, IEnumerable<SpiritualUpgradeType> chosenUpgrades, IEnumerable<SpiritualUpgradeType> dismissedUpgrades, SpiritualUpgradeType? firstOption, SpiritualUpgradeType? secondOption, int freeUpgrades, bool enabled)
        {
            this.id = id;
            this.spiritualPoints = spiritualPoints;
            // ToList enumerates each input once and keeps its own list, so later changes to the
            // source do not reach the DTO. A null argument throws.
            this.chosenUpgrades = chosenUpgrades.ToList();
            this.dismissedUpgrades = dismissedUpgrades.ToList();
            // For a null option, GetValueOrDefault stores the enum's default value, and the false
            // flag makes FirstOption return null instead of that value.
            this.hasFirstOption = firstOption != null;
            this.firstOption = firstOption.GetValueOrDefault();
            this.hasSecondOption = secondOption != null;
            this.secondOption = secondOption.GetValueOrDefault();
            this.freeUpgrades = freeUpgrades;
            this.enabled = enabled;
        }
    }
}
