/*
 * Tracks one upgrade tree. Spiritual points build up through IncrementProgress and
 * DecrementProgress, and an upgrade can be taken once both points and relics reach the cost of the
 * current step, or once a free upgrade is held. Choosing happens in two phases. ChooseNextUpgrade
 * draws two random candidates from the current category (basic first, then relic) that are neither
 * chosen nor dismissed. FirstOptionChosen or SecondOptionChosen then pays the cost, applies the
 * pick and records the other as dismissed, while FinalChosen takes the final upgrade directly. The
 * count of chosen upgrades is the step index for costs and categories, and relics live in the
 * shared main resource storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings.SpiritualUpgrades;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.SpiritualUpgrades.Definitions;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Tree
{
    public class SpiritualUpgradeTree : ISpiritualUpgradeTree
    {
        private static readonly RALVALOR.Core.Util.Logging.Logger Logger = LoggerFactory.GetLogger(typeof(SpiritualUpgradeTree));

        /// <summary>
        /// Per-step cost table: its Count is the number of steps that have a price, and it also
        /// reports how many upgrades each category expects.
        /// </summary>
        private readonly SpiritualUpgradeTreeCosts _costs;
        private readonly IList<ISpiritualUpgrade> _basicUpgrades;
        private readonly IList<ISpiritualUpgrade> _relicUpgrades;
        private readonly IHistoryResourceStorage _mainResourceStorage;
        private readonly SpiritualUpgradeTreeModifiers _modifiers;

        public const int MaxUpgrades = 6;

        public bool Enabled { get; private set; } = true;

        public SpiritualUpgradeTree(SpiritualUpgradeTreeType treeType, SpiritualUpgradeTreeCosts costs, float spiritualPointsCurrent, IList<ISpiritualUpgrade> basicUpgrades, 
            IList<ISpiritualUpgrade> relicUpgrades, ISpiritualUpgrade finalUpgrade, IList<ISpiritualUpgrade> chosenUpgrades, 
            IList<SpiritualUpgradeType> dismissedUpgrades, Optional<Tuple<ISpiritualUpgrade, ISpiritualUpgrade>> options,
            IHistoryResourceStorage mainResourceStorage, SpiritualUpgradeTreeModifiers modifiers)
        {
            SpiritualPointsCurrent = spiritualPointsCurrent;
            _costs = costs;
            _basicUpgrades = basicUpgrades;
            _relicUpgrades = relicUpgrades;
            FinalOption = finalUpgrade;
            ChosenUpgrades = chosenUpgrades;
            DismissedUpgrades = dismissedUpgrades;
            TreeType = treeType;
            Options = options;
            _mainResourceStorage = mainResourceStorage;
            _modifiers = modifiers;

            // Only relic changes are forwarded, because RelicsCurrent and NextUpgradeCanBeUnlocked
            // depend on them. The subscription's disposal is handed to AddToScene.
            _mainResourceStorage.OnAmountChangedAsObservable()
                                .Subscribe(pair =>
                                {
                                    if (pair.Item1 == ResourceType.Relic)
                                    {
                                        OnChanged?.Invoke();
                                    }
                                })
                                .AddToScene();
        }

        /// <summary>
        /// Restores saved state. Saved chosen types are matched against all upgrades and appended
        /// to ChosenUpgrades. Options are restored only when both saved options exist, and First
        /// throws if a saved type is not in this tree.
        /// </summary>
        public void Initialize(SpiritualUpgradeTreeDto dto)
        {
            SpiritualPointsCurrent = dto.SpiritualPoints;
            FreeUpgrades = dto.FreeUpgrades;
            Enabled = dto.Enabled;

            AllUpgrades.Where(u => dto.ChosenUpgrades.Contains(u.Definition.Type)).ForEach(ChosenUpgrades.Add);
            dto.DismissedUpgrades.ForEach(DismissedUpgrades.Add);
            if (dto.FirstOption != null && dto.SecondOption != null)
            {
                Options = Optional
                    .Of(Tuple.Create(AllUpgrades.First(upgrade => upgrade.Definition.Type == dto.FirstOption.Value), 
                                    AllUpgrades.First(upgrade => upgrade.Definition.Type == dto.SecondOption.Value)));
            }

            // Modifications are applied directly rather than through AddUpgrade, so loading raises
            // no chosen or changed events. Every entry in ChosenUpgrades is applied, including any
            // passed to the constructor.
            foreach (ISpiritualUpgrade upgrade in ChosenUpgrades)
            {
                upgrade.ApplyModification();
            }
        }

        private int NumberOfBasicUpgrades => _costs.ExpectedUpgradesOfCategory(SpiritualUpgradeCategory.Basic);
        private int NumberOfRelicUpgrades => _costs.ExpectedUpgradesOfCategory(SpiritualUpgradeCategory.Relic);
        private int NumberOfFinalUpgrades => _costs.ExpectedUpgradesOfCategory(SpiritualUpgradeCategory.Final);
        private int NumberOfUpgrades => NumberOfBasicUpgrades + NumberOfRelicUpgrades + NumberOfFinalUpgrades;
        /// <summary>
        /// Builds a new list on each access, with the final upgrade last.
        /// </summary>
        private IList<ISpiritualUpgrade> AllUpgrades => _basicUpgrades.Concat(_relicUpgrades).Concat(new[] { FinalOption }).ToList();

        public event SpiritualUpgradeTreeChangedHandler OnChanged;
        public event SpiritualUpgradeTreeChooseNextUpgradeHandler OnChooseNextUpgrade;

        public event SpiritualUpgradeTreeDisabled OnDisabled;
        public event SpiritualUpgradeChosenHandler OnSpiritualUpgradeChosen;

        public SpiritualUpgradeTreeType TreeType { get; }
        public float SpiritualPointsCurrent { get; private set; }
        /// <summary>
        /// Cost of the step at index ChosenUpgrades.Count, scaled and rounded up. For example, 10
        /// points with a multiplier of 1.25 gives 12.5, which becomes 13.
        /// </summary>
        public int SpiritualPointsGoal => Mathf.CeilToInt(_costs.GetCostForStep(ChosenUpgrades.Count).SpiritualPoints * _modifiers.ProgressCostMultiplier);
        public float RelicsCurrent => _mainResourceStorage.Amount(ResourceType.Relic);
        /// <summary>
        /// The offset is added and the result is clamped at zero. For example, a cost of 2 with an
        /// offset of -3 gives 0 rather than -1.
        /// </summary>
        public int RelicsGoal => Mathf.Clamp(_costs.GetCostForStep(ChosenUpgrades.Count).Relics + _modifiers.RelicCostOffset, 0, int.MaxValue);

        /// <summary>
        /// A free upgrade skips the points, relic and step-count checks, but a disabled tree never
        /// allows unlocking.
        /// </summary>
        public bool NextUpgradeCanBeUnlocked => Enabled && ((SpiritualPointsCurrent >= SpiritualPointsGoal && ChosenUpgrades.Count < _costs.Count && RelicsCurrent >= RelicsGoal) || HasFreeUpgrade);
        /// <summary>
        /// True when exactly one expected step remains, i.e. the step being bought is the last of
        /// basic plus relic plus final.
        /// </summary>
        public bool NextUpgradeIsFinal => ChosenUpgrades.Count == NumberOfUpgrades - 1;
        /// <summary>
        /// True once every step that has a cost has been bought.
        /// </summary>
        public bool NextUpgradeIsComingSoon => ChosenUpgrades.Count == _costs.Count;

        public IList<SpiritualUpgradeType> DismissedUpgrades { get; }
        public IEnumerable<SpiritualUpgradeType> BasicUpgrades => _basicUpgrades.Select(upgrade => upgrade.Definition.Type);

        public IEnumerable<SpiritualUpgradeType> AllUpgradesIncludingFinal
        {
            get
            {
                // With no cost steps the tree shows no upgrades at all.
                if (_costs.Count == 0)
                {
                    yield break;
                }
                foreach (ISpiritualUpgrade upgrade in _basicUpgrades)
                {
                    yield return upgrade.Definition.Type;
                }
                foreach (ISpiritualUpgrade upgrade in _relicUpgrades)
                {
                    yield return upgrade.Definition.Type;
                }
                // The final upgrade is listed only when the cost table covers every expected step.
                if (_costs.Count == NumberOfUpgrades)
                {
                    yield return FinalOption.Definition.Type;
                }
            }
        }

        public IList<ISpiritualUpgrade> ChosenUpgrades { get; }

        /// <summary>
        /// OnChanged fires in both directions. Re-enabling does not bring back the upgrades cleared
        /// on disable.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
            if (!enabled)
            {
                OnTreeDisabled();
            }
            OnChanged?.Invoke();
        }

        private void OnTreeDisabled()
        {
            // Modifications are removed before the list is cleared so that each applied one is
            // undone exactly once.
            ChosenUpgrades.ForEach(upgrade => upgrade.RemoveModification());
            ChosenUpgrades.Clear();
            OnDisabled?.Invoke(TreeType);
        }

        public bool IsUnlocked(SpiritualUpgradeType spiritualUpgradeType)
        {
            return ChosenUpgrades.Any(chosenUpgrade => chosenUpgrade.Definition.Type == spiritualUpgradeType);
        }

        public void IncrementProgress(float amount)
        {
            if (amount <= 0)
            {
                throw new ArgumentException("must be greater than 0", nameof(amount));
            }
            SpiritualPointsCurrent += amount;
            OnChanged?.Invoke();
        }
        
        /// <summary>
        /// Points are clamped at zero rather than going negative.
        /// </summary>
        public void DecrementProgress(float amount)
        {
            if (amount <= 0)
            {
                throw new ArgumentException("must be greater than 0", nameof(amount));
            }
            if (amount > SpiritualPointsCurrent)
            {
                SpiritualPointsCurrent = 0;
            }
            else
            {
                SpiritualPointsCurrent -= amount;    
            }
            OnChanged?.Invoke();
        }

        /// <summary>
        /// The final step has no option pair, because GetUpgradesForCategory throws for Final. That
        /// step goes through FinalChosen instead.
        /// </summary>
        public void ChooseNextUpgrade()
        {
            if (!NextUpgradeIsFinal) {
                PrepareNextOptions();
            }
            OnChooseNextUpgrade?.Invoke();
        }
        
        public Optional<Tuple<ISpiritualUpgrade, ISpiritualUpgrade>> Options { get; private set; }
        
        public ISpiritualUpgrade FinalOption { get; }

        private void PrepareNextOptions()
        {
            // Existing options are kept, so a repeated call or a restored pair is not rerolled.
            if (Options.IsEmpty)
            {
                IList<ISpiritualUpgrade> randomUpgrades = GetUpgradesForCategory(GetCurrentCategory())
                                                            .Where(upgrade => !ChosenUpgrades.Contains(upgrade))
                                                            .Where(upgrade => !DismissedUpgrades.Contains(upgrade.Definition.Type))
                                                            .TakeRandom(2);
                Options = Optional.Of(Tuple.Create(randomUpgrades[0], randomUpgrades[1]));
                // The tree type is put into the MDC for this log line only and removed right
                // after.
                MDC.Put(MDCKey.SpiritualUpgradeTreeType, TreeType);
                Logger.LogInfo($"Next options prepared: {randomUpgrades[0]} and {randomUpgrades[1]}");
                MDC.Remove(MDCKey.SpiritualUpgradeTreeType);
            }
        }
        
        private IEnumerable<ISpiritualUpgrade> GetUpgradesForCategory(SpiritualUpgradeCategory category)
        {
            // Only Basic and Relic have candidate pools, and any other category throws.
            return category switch
            {
                   SpiritualUpgradeCategory.Basic => _basicUpgrades
                 , SpiritualUpgradeCategory.Relic => _relicUpgrades
                 , _ => throw new ArgumentOutOfRangeException(nameof(category), category, null)
            };
        }
        
        /// <summary>
        /// With 3 basic and 2 relic expected, counts 0–2 give Basic, 3–4 give Relic, and 5 or more
        /// give Final.
        /// </summary>
        public SpiritualUpgradeCategory GetCurrentCategory()
        {
            int currentlyChosenUpgrades = ChosenUpgrades.Count;
            if (currentlyChosenUpgrades < NumberOfBasicUpgrades)
            {
                return SpiritualUpgradeCategory.Basic;
            }
            if (currentlyChosenUpgrades < NumberOfBasicUpgrades + NumberOfRelicUpgrades)
            {
                return SpiritualUpgradeCategory.Relic;                
            }
            return SpiritualUpgradeCategory.Final;
        }

        public ISpiritualUpgrade GetUpgrade(SpiritualUpgradeType type)
        {
            ISpiritualUpgrade upgrade = AllUpgrades.FirstOrDefault(su => su.Definition.Type == type);
            if (upgrade == null)
            {
                throw new ArgumentException($"No upgrade with type {type} found in tree {TreeType}");
            }
            return upgrade;
        }

        /// <summary>
        /// Skips the cost, the options, the dismissals and the enabled check, and only adds and
        /// applies the upgrade.
        /// </summary>
        public void ForceUnlock(SpiritualUpgradeType type)
        {
            ISpiritualUpgrade upgrade = GetUpgrade(type);

            AddUpgrade(upgrade);
        }

        public void FirstOptionChosen()
        {
            // The options must already be prepared; calling ChooseNextUpgrade first draws them
            // unless the next step is final.
            if (Options.IsEmpty)
            {
                throw new ArgumentException($"{nameof(ChooseNextUpgrade)} must be called before");
            }
            MDC.Put(MDCKey.SpiritualUpgradeTreeType, TreeType);
            // The chosen option is paid for and applied before the other is dismissed. If payment
            // fails, the options stay set and nothing is dismissed.
            OptionChosen(Options.Value.Item1);
            OptionDismissed(Options.Value.Item2);
            MDC.Remove(MDCKey.SpiritualUpgradeTreeType);
            // Clearing the options lets the next ChooseNextUpgrade draw a fresh pair.
            Options = Optional.Empty<Tuple<ISpiritualUpgrade, ISpiritualUpgrade>>();
            OnChanged?.Invoke();
        }

        public void SecondOptionChosen()
        {
            if (Options.IsEmpty)
            {
                throw new ArgumentException($"{nameof(ChooseNextUpgrade)} must be called before");
            }
            MDC.Put(MDCKey.SpiritualUpgradeTreeType, TreeType);
            // Mirror of FirstOptionChosen with the roles of the two options swapped.
            OptionChosen(Options.Value.Item2);
            OptionDismissed(Options.Value.Item1);
            MDC.Remove(MDCKey.SpiritualUpgradeTreeType);
            Options = Optional.Empty<Tuple<ISpiritualUpgrade, ISpiritualUpgrade>>();
            OnChanged?.Invoke();
        }

        private void OptionChosen(ISpiritualUpgrade upgrade)
        {
            if (!NextUpgradeCanBeUnlocked)
            {
                throw new ArgumentException($"Progress {SpiritualPointsCurrent} must not be less than {SpiritualPointsGoal}");
            }
            // A free upgrade is used first, which leaves points and relics untouched. Both goals
            // are read before AddUpgrade, so they price the step being bought.
            if (HasFreeUpgrade)
            {
                FreeUpgrades--;
            }
            else
            {
                _mainResourceStorage.Remove(ResourceType.Relic, RelicsGoal);
                // Leftover points carry over. For example, 15 points against a goal of 13 leaves
                // 2.
                SpiritualPointsCurrent -= SpiritualPointsGoal;
            }
            Logger.LogInfo($"Chosen {upgrade.Definition.Type}");
            AddUpgrade(upgrade);
        }
        private void OptionDismissed(ISpiritualUpgrade upgrade)
        {
            Logger.LogInfo($"Dismissed {upgrade.Definition.Type}");
            DismissedUpgrades.Add(upgrade.Definition.Type);
        }

        /// <summary>
        /// Pays like OptionChosen, but it involves no options and records no dismissal.
        /// </summary>
        public void FinalChosen()
        {
            if (!NextUpgradeCanBeUnlocked)
            {
                throw new ArgumentException($"Progress {SpiritualPointsCurrent} must not be less than {SpiritualPointsGoal}");
            }
            if (HasFreeUpgrade)
            {
                FreeUpgrades--;
            }
            else
            {
                _mainResourceStorage.Remove(ResourceType.Relic, RelicsGoal);
                SpiritualPointsCurrent -= SpiritualPointsGoal;
            }
            AddUpgrade(FinalOption);
        }

        /// <summary>
        /// An upgrade already chosen is neither added nor applied again, but both events still
        /// fire.
        /// </summary>
        private void AddUpgrade(ISpiritualUpgrade upgrade)
        {
            if (!ChosenUpgrades.Contains(upgrade))
            {
                ChosenUpgrades.Add(upgrade);
                upgrade.ApplyModification();
            }
            OnSpiritualUpgradeChosen?.Invoke(upgrade.Definition.Type);
            OnChanged?.Invoke();
        }
        
        private bool HasFreeUpgrade => FreeUpgrades > 0;
        /// <summary>
        /// Adds the amount to FreeUpgrades. Each free upgrade pays for one later pick in
        /// OptionChosen or FinalChosen.
        /// </summary>
        public void GiveFreeUpgrades(int amount)
        {
            FreeUpgrades += amount;
        }

        public int FreeUpgrades { get; private set; }
        /// <summary>
        /// Exposes the private check through the interface.
        /// </summary>
        bool ISpiritualUpgradeTree.HasFreeUpgrade => HasFreeUpgrade;
    }
}
