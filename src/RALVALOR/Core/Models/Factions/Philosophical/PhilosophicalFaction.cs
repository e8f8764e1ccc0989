/*
 * Represents one philosophy within one quadrant. It holds a sentiment score and its change, and it
 * computes statistics from the quadrant's agents whose opinion of the linked global faction is
 * above neutral. Agents are fetched through a delegate on every property read, so each result is
 * recomputed from the current agent set. Setting Sentiment or SentimentChange raises OnChanged
 * only when the stored value actually moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Util;
using UnityEngine;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public class PhilosophicalFaction : IPhilosophicalFaction
    {
        private readonly Func<IEnumerable<Agent>> _allQuadrantAgentsFunc;
        private float _sentiment;
        private float _sentimentChange;

        public event OnChangedHandler OnChanged;
        public PhilosophyType PhilosophyType { get; }

        public float Sentiment
        {
            get => _sentiment;
            set
            {
                // The value is clamped to the range 0 to 10. Setting 12 stores 10, and setting 12
                // again when it is already 10 raises no event.
                float newValue = Mathf.Clamp(value, 0f, 10f);

                // A difference of 0.0001 or less counts as unchanged and raises no event, but the
                // new value is still stored.
                bool changed = Mathf.Abs(_sentiment - newValue) > 0.0001f;
                _sentiment = newValue;

                if (changed)
                {
                    OnChanged?.Invoke();
                }
            }
        }

        public float SentimentChange
        {
            get => _sentimentChange;
            set
            {
                bool changed = Mathf.Abs(_sentimentChange - value) > 0.0001f;
                _sentimentChange = value;

                if (changed)
                {
                    OnChanged?.Invoke();
                }
            }
        }

        /// <summary>
        /// Averages only agents with above-neutral opinions, so neutral and negative opinions never
        /// lower it. Returns 0 when no agent qualifies.
        /// </summary>
        public float AverageOpinion => AgentsWithPositiveOpinionInQuadrant.Any()
            ? (float)AgentsWithPositiveOpinionInQuadrant.Average(agent => agent.Opinions.GetOpinion(Faction.Type))
            : 0f;

        /// <summary>
        /// Example: 3 qualifying agents out of 12 in the quadrant gives 0.25. The delegate runs
        /// once for the check, once more for the total, and again inside the filtered count.
        /// </summary>
        public float MembersRatio => _allQuadrantAgentsFunc().Any()
            ? (float)AgentsWithPositiveOpinionInQuadrant.Count() / _allQuadrantAgentsFunc().Count()
            : 0f;

        /// <summary>
        /// Example: an average opinion of 6 across 4 qualifying agents gives 24.
        /// </summary>
        public float QuadrantScopedWeight => AverageOpinion * AgentsWithPositiveOpinionInQuadrant.Count();
        public IFaction Faction { get; }
        public QuadrantId QuadrantId { get; }

        public IEnumerable<KeyValuePair<FactionOpinionCategory, int>> FactionOpinionCategoryCounts
        {
            get
            {
                // Counts all members of the global faction, not only those in this quadrant.
                Dictionary<FactionOpinionCategory, int> categoryCounts = Faction.Members
                    .GroupBy(a => a.Opinions.GetCategory(Faction.Type))
                    .ToDictionary(grouping => grouping.Key, grouping => grouping.Count());

                // Yields every category, highest first, with 0 for any category no member falls
                // into, so the sequence always has one entry per category.
                foreach (FactionOpinionCategory category in Enums.GetValues<FactionOpinionCategory>()
                             .OrderByDescending(c => c))
                {
                    yield return categoryCounts.TryGetValue(category, out int count)
                        ? new KeyValuePair<FactionOpinionCategory, int>(category, count)
                        : new KeyValuePair<FactionOpinionCategory, int>(category, 0);
                }
            }
        }

        /// <summary>
        /// Filters by QuadrantId here as well, so the result does not depend on the delegate having
        /// already done so.
        /// </summary>
        private IEnumerable<Agent> AgentsWithPositiveOpinionInQuadrant => _allQuadrantAgentsFunc()
            .Where(agent => agent.QuadrantId == QuadrantId)
            .Where(agent => agent.Opinions.GetOpinion(Faction.Type).ToFactionOpinionCategory() > FactionOpinionCategory.Neutral);


        public PhilosophicalFaction(IFaction faction, PhilosophyType philosophyType, QuadrantId quadrantId,
            Func<IEnumerable<Agent>> allQuadrantAgentsFunc)
        {
            _allQuadrantAgentsFunc = allQuadrantAgentsFunc;
            PhilosophyType = philosophyType;
            Faction = faction;
            QuadrantId = quadrantId;
        }

        /// <summary>
        /// Persists only the identity and Sentiment. SentimentChange is not saved.
        /// </summary>
        public PhilosophicalFactionDto ToDto()
        {
            return new PhilosophicalFactionDto(PhilosophyType, QuadrantId, Sentiment);
        }
    }
}
