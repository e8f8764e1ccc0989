/*
 * Exposes OnTreeTypeChanged as an observable that begins with the current snapshot and adds no
 * de-duplication. TreesGraphics.Update already skips unchanged data, but Initialize events always
 * pass through.
 */
using System;
using UniRx;

namespace RALVALOR.Core.Models.Graphics.Profiles.Trees
{
    public static class TreesGraphicsExtensions
    {
        public static IObservable<TreesGraphicsChange> OnTreeTypeChangedAsObservable(this TreesGraphics treesGraphics)
        {
            IObservable<TreesGraphicsChange> fromEvent = Observable.FromEvent<TreeTypeChangedHandler, TreesGraphicsChange>(
                h => change => h(change),
                h => treesGraphics.OnTreeTypeChanged += h,
                h => treesGraphics.OnTreeTypeChanged -= h
            );
            return fromEvent.StartWith(treesGraphics.TreesGraphicsChange);
        }
    }
}
