/*
 * Pairs two opposing philosophies of one quadrant and shifts sentiment between them. Each tick
 * with active agents recomputes both change rates from the factions' quadrant-scoped weights.
 * Every SentimentChangeIntervalInTicks ticks, taken from the upper philosophy, those rates are
 * applied, and a gain is first reduced by the other side's positive sentiment. AbsoluteSentiment
 * feeds the service's choice of dominant axis.
 */
using System;
using RALVALOR.Core.Balancings.Philosophies;
using RALVALOR.Core.Time;
using UnityEngine;

namespace RALVALOR.Core.Models.Philosophies
{
  public class PhilosophyAxis : IPhilosophyAxis, ITickable
  {
    private readonly PhilosophiesBalancing _balancing;
    private readonly Func<int> _numberOfAgentsInTribe;

    public PhilosophyAxis(IPhilosophy upper, IPhilosophy lower, PhilosophiesBalancing balancing, Func<int> numberOfAgentsInTribe)
    {
      _balancing = balancing;
      _numberOfAgentsInTribe = numberOfAgentsInTribe;
      Upper = upper;
      Lower = lower;
    }

    public void Deconstruct(out IPhilosophy upper, out IPhilosophy lower)
    {
      upper = Upper;
      lower = Lower;
    }

    public IPhilosophy Upper { get; }
    public IPhilosophy Lower { get; }
    public float AbsoluteSentiment { get; private set; }

    public void Tick(Tick tick)
    {
      // With no active agents neither rates nor sentiments change, and AbsoluteSentiment keeps its
      // last value.
      if (_numberOfAgentsInTribe() == 0)
      {
        return;
      }

      UpdateSentimentChange();

      if (tick.IsNthRound(Upper.SentimentChangeIntervalInTicks))
      {
        var upperSentimentAdjustment = CalculateSentiment(Upper, Lower);
        var lowerSentimentAdjustment = CalculateSentiment(Lower, Upper);

        // Both adjustments are computed before either is written, so each side sees the other's
        // earlier sentiment.
        Upper.Sentiment += upperSentimentAdjustment;
        Lower.Sentiment += lowerSentimentAdjustment;

        if (Upper.Sentiment > 0 && Lower.Sentiment > 0)
        {
          throw new ApplicationException(
            $"Sentiment of {Upper.Type}={Upper.Sentiment} and {Lower.Type}={Lower.Sentiment} are both greater than zero.");
        }
      }
    }

    public void SetDominantAxis(bool isDominantAxis)
    {
      Upper.IsInDominantAxis = isDominantAxis;
      Lower.IsInDominantAxis = isDominantAxis;
    }

    /// <summary>
    /// A negative change, or any change against an opposite at zero, applies unchanged. A positive
    /// change is cut by the opposite's sentiment and becomes 0 when it is not larger: 0.6 against
    /// 0.4 gives 0.2, and 0.3 against 0.4 gives 0.
    /// </summary>
    private static float CalculateSentiment(IPhilosophy philosophy, IPhilosophy oppositePhilosophy)
    {
      if (philosophy.SentimentChange < 0 || oppositePhilosophy.Sentiment == 0)
      {
        return philosophy.SentimentChange;
      }

      if (philosophy.SentimentChange > oppositePhilosophy.Sentiment)
      {
        return philosophy.SentimentChange - oppositePhilosophy.Sentiment;
      }

      return 0;
    }

    private void UpdateSentimentChange()
    {
      var upper = Upper;
      var lower = Lower;
      float upperScopedWeight = upper.Faction.QuadrantScopedWeight;
      float lowerScopedWeight = lower.Faction.QuadrantScopedWeight;


      // Both rates are zeroed, and AbsoluteSentiment is left as it was.
      if (upperScopedWeight == 0 && lowerScopedWeight == 0)
      {
        upper.Faction.SentimentChange = 0;
        lower.Faction.SentimentChange = 0;
        return;
      }

      // Grows with the square of the summed sentiments and is subtracted from the favored side's
      // rate; sums of 2 and -2 give the same value.
      float rubberBand = Mathf.Pow(upper.Sentiment + lower.Sentiment, 2) * _balancing.SentimentChangeRubberBandFactor;

      if (upperScopedWeight > lowerScopedWeight)
      {
        // Weights 3 and 1 with members ratio 0.8 and factor 1 give 2/4*0.8 = 0.4 before the rubber
        // band; the lighter side gets the negated clamped value.
        float sentimentChange = (upperScopedWeight - lowerScopedWeight) /
                                (upperScopedWeight + lowerScopedWeight) *
                                upper.Faction.MembersRatio * _balancing.SentimentChangeFactor;

        sentimentChange -= rubberBand;

        upper.SentimentChange = Mathf.Clamp(sentimentChange, -1, 1);
        lower.SentimentChange = -Mathf.Clamp(sentimentChange, -1, 1);
      }
      else if (upperScopedWeight < lowerScopedWeight)
      {
        float sentimentChange = (lowerScopedWeight - upperScopedWeight) /
                                (upperScopedWeight + lowerScopedWeight) *
                                lower.Faction.MembersRatio * _balancing.SentimentChangeFactor;

        sentimentChange -= rubberBand;

        lower.SentimentChange = Mathf.Clamp(sentimentChange, -1, 1);
        upper.SentimentChange = -Mathf.Clamp(sentimentChange, -1, 1);
      }
      else if (upper.Sentiment > 0)
      {
        // With equal weights only the rubber band acts, moving the positive side down and the
        // other up; if neither side is positive, the previous rates stay.
        lower.SentimentChange = Mathf.Clamp(rubberBand, -1, 1);
        upper.SentimentChange = -Mathf.Clamp(rubberBand, -1, 1);
      }
      else if (lower.Sentiment > 0)
      {
        upper.SentimentChange = Mathf.Clamp(rubberBand, -1, 1);
        lower.SentimentChange = -Mathf.Clamp(rubberBand, -1, 1);
      }

      AbsoluteSentiment = Upper.Sentiment > Lower.Sentiment ? Upper.Sentiment : Lower.Sentiment;
    }
  }
}
