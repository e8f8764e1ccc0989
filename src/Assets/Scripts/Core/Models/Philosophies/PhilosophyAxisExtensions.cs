/*
 * Turns changes to either faction of an axis into a stream of whichever philosophy is active: the
 * one with positive sentiment, otherwise upper if its change rate is positive, else lower. Nothing
 * is emitted until a faction changes.
 */
using System;
using RALVALOR.Core.Models.Factions.Philosophical;
using UniRx;

namespace RALVALOR.Core.Models.Philosophies
{
  public static class PhilosophyAxisExtensions
  {
    public static IObservable<IPhilosophy> ToActivePhilosophyAsObservable(this IPhilosophyAxis axis)
    {
      axis.Deconstruct(out var upper, out var lower);

      return new[] { upper.Faction.OnChangedAsObservable(), lower.Faction.OnChangedAsObservable() }
        .Merge()
        .Select(_ =>
        {
          if (upper.Sentiment > 0)
          {
            return upper;
          }

          if (lower.Sentiment > 0)
          {
            return lower;
          }

          return upper.SentimentChange > 0 ? upper : lower;
        });
    }
  }
}
