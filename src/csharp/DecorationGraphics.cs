/*
 * Turns a graphics profile's three hide flags into a set of hidden decoration categories and
 * publishes changes to that set. DecorationGraphicsData yields the categories whose flags are set.
 * DecorationGraphics copies them into a hash set on Initialize, and on Update it replaces the set
 * only when the new sequence differs, raising the change event through the property setter. The
 * extension method wraps that event as an observable that first emits the set held when it is
 * called. Initialize must run before Update, because Update compares against the stored set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NaughtyAttributes;
using RALVALOR.Core.Models.TileDecorations;
using RALVALOR.Core.Util;
using UniRx;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Graphics.Profiles.Decorations
{
    public class DecorationGraphics :
        GraphicsProfileEntry<DecorationGraphicsData>
    {
        private ISet<DecorationCategory> _hiddenDecorationCategories;
        
        public event HiddenDecorationCategoriesChangedHandler OnHiddenDecorationCategoriesChanged;

        public ISet<DecorationCategory> HiddenDecorationCategories
        {
            get => _hiddenDecorationCategories;
            // Every assignment raises the change event with the new set, including the first one
            // in Initialize, so listeners attached earlier also receive the initial value.
            private set
            {
                _hiddenDecorationCategories = value;
                OnHiddenDecorationCategoriesChanged?.Invoke(_hiddenDecorationCategories);
            }
        }

        public override void Initialize(DecorationGraphicsData data)
        {
            HiddenDecorationCategories = data.HiddenCategories.ToHashSet();
        }

        public override void Update(DecorationGraphicsData data)
        {
            var hiddenCategories = data.HiddenCategories.ToHashSet();
            
            // Compares the elements in the order the two sets enumerate them. When they match, no
            // event is raised and listeners keep the old set instance.
            if (!_hiddenDecorationCategories.SequenceEqual(hiddenCategories))
            {
                HiddenDecorationCategories = hiddenCategories;
            }
        }
    }

    public static class DecorationGraphicsExtensions
    {
        public static IObservable<ISet<DecorationCategory>> OnHiddenDecorationCategoriesChangedAsObservable(
            this DecorationGraphics decorationGraphics)
        {
            // The first lambda adapts the handler delegate to an Action of the set. StartWith
            // captures HiddenDecorationCategories when this method runs, which is null if
            // Initialize has not run yet.
            return Observable.FromEvent<HiddenDecorationCategoriesChangedHandler, ISet<DecorationCategory>>(
                    h => hiddenCategories => h(hiddenCategories),
                    h => decorationGraphics.OnHiddenDecorationCategoriesChanged += h,
                    h => decorationGraphics.OnHiddenDecorationCategoriesChanged -= h)
                .StartWith(decorationGraphics.HiddenDecorationCategories);
        }
    }

    [System.Serializable]
    public class DecorationGraphicsData :
        GraphicsProfileDataEntry
    {
        [SerializeField]
        [Header("Hidden Categories")]
        private bool hideVegetation;
        
        [SerializeField]
        private bool hideStone;
        
        [SerializeField]
        private bool hideManMade;

        /// <summary>
        /// Yields in the fixed order Vegetation, Stone, ManMade. For example, with hideVegetation
        /// and hideManMade set, the sequence is Vegetation, ManMade; with no flag set, it is empty.
        /// As an iterator, it re-reads the flags on every enumeration.
        /// </summary>
        public IEnumerable<DecorationCategory> HiddenCategories
        {
            get
            {
                if (hideVegetation)
                {
                    yield return DecorationCategory.Vegetation;
                }

                if (hideStone)
                {
                    yield return DecorationCategory.Stone;
                }

                if (hideManMade)
                {
                    yield return DecorationCategory.ManMade;
                }
            }
        }
    }
}
