/*
 * Runs social interactions between nearby agents on selected ticks. Each active agent is paired
 * with the nearest partner not yet paired this round, a roll decides whether they interact, and a
 * second weighted roll picks a positive, neutral or negative outcome. Agent opinions, faction
 * views, personality and tribe tolerance shift the weights, and the outcome then changes opinions,
 * the social need and faction opinions. Initialize must run before Tick, because the lookup tables
 * are indexed by value + 3 and must hold seven entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Balancings.Agents.Interactions;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Opinions;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.Tribe.Tolerance;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Randomness;
using UniRx;
using UnityEngine;
using Zenject;
using Random = RALVALOR.Core.Util.Randomness.Random;

namespace RALVALOR.Core.AgentBehaviour.Interactions
{
    public static class AgentInteractionServiceExtensions
    {
        /// <summary>
        /// Turns the event into an observable: subscribing adds a handler, and disposing the
        /// subscription removes it.
        /// </summary>
        public static IObservable<Tuple<Agent, Agent>> OnAgentInteractedAsObservable(
            this IAgentInteractionService agentInteractionService)
        {
            return Observable.FromEvent<AgentInteractedHandler, Tuple<Agent, Agent>>(
                h => agents => h(agents),
                h => agentInteractionService.OnAgentInteracted += h,
                h => agentInteractionService.OnAgentInteracted -= h
            );
        }
    }

    public class AgentInteractionService : IAgentInteractionService, IInitializable
    {
        private readonly IAgentService _agentService;
        private readonly IToleranceService _toleranceService;
        private readonly AgentInteractionBalancing _balancing;
        private readonly AgentInteractionModifiers _modifiers;

        public event AgentInteractedHandler OnAgentInteracted;

        [Inject]
        public AgentInteractionService(IAgentService agentService, IToleranceService toleranceService,
            Balancing balancing, Modifiers modifiers)
        {
            _agentService = agentService;
            _toleranceService = toleranceService;
            _balancing = balancing.AgentInteractions;
            _modifiers = modifiers.Agent.Interactions;
        }

        public void Initialize()
        {
            // The three tables are indexed by a value + 3, so seven entries cover values -3 to 3.
            // Checking them at startup fails early instead of throwing an index error in the
            // middle of a tick.
            if (_balancing.Selection.SocialNeedProbabilityOffset.Count != 7)
            {
                throw new ArgumentException(
                    $"{nameof(_balancing.Selection.SocialNeedProbabilityOffset)} balancing must contain exactly 7 elements, but contains {_balancing.Selection.SocialNeedProbabilityOffset.Count}");
            }

            if (_balancing.Selection.ExtraversionProbabilityOffset.Count != 7)
            {
                throw new ArgumentException(
                    $"{nameof(_balancing.Selection.ExtraversionProbabilityOffset)} balancing must contain exactly 7 elements, but contains {_balancing.Selection.ExtraversionProbabilityOffset.Count}");
            }

            if (_balancing.Result.ToleranceBaseValues.Count != 7)
            {
                throw new ArgumentException(
                    $"{nameof(_balancing.Result.ToleranceBaseValues)} balancing must contain exactly 7 elements, but contains {_balancing.Result.ToleranceBaseValues.Count}");
            }
        }

        public void Tick(Tick tick)
        {
            // Interactions are only evaluated on the rounds that TicksBetweenInteractions selects;
            // every other tick does nothing.
            if (!tick.IsNthRound(_balancing.Selection.TicksBetweenInteractions))
            {
                return;
            }

            // Collects the ids of agents already used this round, as initiator or partner, so that
            // each agent takes part in at most one attempt per round.
            ISet<int> interactedAgentIds = new HashSet<int>();
            // The initiators are processed in a shuffled copy of the snapshot, so the order that
            // decides who gets first pick of partners changes from round to round.
            var allAgents = _agentService.ActiveAgentsSnapshot.ToList().Shuffle();
            // Partners must come from this snapshot; agents found by position but missing from it
            // are skipped.
            var allAgentIds = allAgents.Select(agent => agent.Id).ToHashSet();

            foreach (var agent in allAgents)
            {
                TryToPerformInteraction(agent, interactedAgentIds, allAgentIds);
                // Stops early once every agent is used. With an odd count one agent stays
                // unpaired, and the loop simply runs to the end.
                if (interactedAgentIds.Count == allAgents.Count)
                {
                    return;
                }
            }
        }

        private void TryToPerformInteraction(Agent agent, ISet<int> interactedAgentIds, ISet<int> allAgentIds)
        {
            // This agent was already taken as someone else's partner earlier in this round.
            if (interactedAgentIds.Contains(agent.Id))
            {
                return;
            }

            // Searches outward ring by ring, starting at distance 0 (the same position), so the
            // nearest eligible partner is always found first.
            for (int currentDistance = 0;
                 currentDistance <= _balancing.Selection.InteractionRadius;
                 currentDistance++)
            {
                foreach (var position in agent.CurrentPosition.AtDistance(currentDistance))
                {
                    foreach (var interactionPartner in _agentService.FindAllByPosition(position))
                    {
                        if (agent.Id == interactionPartner.Id)
                        {
                            continue;
                        }

                        if (!allAgentIds.Contains(interactionPartner.Id)
                            || interactedAgentIds.Contains(interactionPartner.Id))
                        {
                            continue;
                        }

                        // The flag is set inside the lambda and read after Run returns, so
                        // OnAgentInteracted is raised outside both modification contexts.
                        var interactionWasPerformed = false;
                        agent.ModificationsContext.Run(interactionPartner.ModificationsContext, () =>
                        {
                            // On this early return neither agent is marked as used. The return
                            // further down still ends this initiator's search, but the partner can
                            // start its own attempt later in the round.
                            if (_modifiers.Selection.NoInteractions)
                            {
                                return;
                            }

                            var socialNeedProbabilityOffset = GetSocialNeedProbabilityOffset(agent)
                                                              + GetSocialNeedProbabilityOffset(interactionPartner);
                            var extraversionProbabilityOffset = GetExtraversionProbabilityOffset(agent)
                                                                + GetExtraversionProbabilityOffset(
                                                                    interactionPartner);

                            var baseProbability = _balancing.Selection.InteractionProbability;
                            // The combined offsets are halved before being added to the base. For
                            // example, a base of 0.5, a modifier offset of 0.1, social offsets of
                            // 0.1 + 0.1 and extraversion offsets of 0 + 0.1 give (0.1 + 0.2 + 0.1)
                            // / 2 = 0.2, so the chance is 0.7.
                            var modifier = (_modifiers.Selection.ProbabilityOffset
                                            + socialNeedProbabilityOffset
                                            + extraversionProbabilityOffset) / 2.0f;

                            var interactionPerformed = RandomExtensions.Evaluate(baseProbability + modifier);
                            if (interactionPerformed)
                            {
                                PerformInteraction(agent, interactionPartner);
                                agent.Opinions.OpinionsChanged();
                                interactionWasPerformed = true;
                            }
                            else
                            {
                                // A failed roll still marks both agents as used (below), so
                                // neither retries with someone else this round.
                                agent.InteractionAttempted();
                                interactionPartner.InteractionAttempted();
                            }

                            interactedAgentIds.Add(agent.Id);
                            interactedAgentIds.Add(interactionPartner.Id);
                        });

                        if (interactionWasPerformed)
                        {
                            OnAgentInteracted?.Invoke(Tuple.Create(agent, interactionPartner));
                        }

                        // The search ends after the first eligible partner, whatever the roll
                        // gave.
                        return;
                    }
                }
            }
        }

        #region Interaction perform

        /// <summary>
        /// Each weight starts at its balancing base plus its modifier offset. Each Apply step then
        /// adds to exactly one of the three weights before a single roll picks the outcome.
        /// </summary>
        private void PerformInteraction(Agent agent, Agent interactionPartner)
        {
            var positiveWeight = _balancing.Result.PositiveBaseWeight + _modifiers.Result.PositiveWeightOffset;
            var neutralWeight = _balancing.Result.NeutralBaseWeight + _modifiers.Result.NeutralWeightOffset;
            var negativeWeight = _balancing.Result.NegativeBaseWeight + _modifiers.Result.NegativeWeightOffset;

            ApplyAgentOpinion(agent, interactionPartner, ref positiveWeight, ref negativeWeight, ref neutralWeight);
            ApplyFactionOpinions(agent, interactionPartner, ref positiveWeight, ref negativeWeight, ref neutralWeight);
            ApplyPersonality(agent, interactionPartner, ref positiveWeight, ref negativeWeight, ref neutralWeight);
            ApplyTolerance(ref positiveWeight, ref negativeWeight, ref neutralWeight);

            // The roll is compared against running sums. With weights 5, 3 and 2 the total is 10:
            // a roll up to 5 is positive, up to 8 is neutral, and anything above is negative.
            var weightedRandom = Random.Range(0, positiveWeight + neutralWeight + negativeWeight);
            if (weightedRandom <= positiveWeight)
            {
                ApplyEffect(agent, interactionPartner, InteractionResult.Positive);
                agent.InteractionPerformed(new AgentInteraction(InteractionResult.Positive));
                interactionPartner.InteractionPerformed(new AgentInteraction(InteractionResult.Positive));
            }
            else if (weightedRandom <= positiveWeight + neutralWeight)
            {
                ApplyEffect(agent, interactionPartner, InteractionResult.Neutral);
                agent.InteractionPerformed(new AgentInteraction(InteractionResult.Neutral));
                interactionPartner.InteractionPerformed(new AgentInteraction(InteractionResult.Neutral));
            }
            else
            {
                ApplyEffect(agent, interactionPartner, InteractionResult.Negative);
                agent.InteractionPerformed(new AgentInteraction(InteractionResult.Negative));
                interactionPartner.InteractionPerformed(new AgentInteraction(InteractionResult.Negative));
            }
        }

        private void ApplyAgentOpinion(Agent agent, Agent partner, ref int positiveWeight, ref int negativeWeight,
            ref int neutralWeight)
        {
            // The two opinions can differ; both directions are read and summed.
            var agentOpinion = agent.Opinions.GetOpinion(partner.Id);
            var partnerOpinion = partner.Opinions.GetOpinion(agent.Id);
            // The sum is scaled by 1/100. For example, opinions of 50 and 30 give 0.8 times the
            // weight and the multiplier, which favours a positive outcome; negative opinions
            // favour a negative one.
            var result = (agentOpinion + partnerOpinion) / 100.0f * _balancing.Result.AgentOpinionWeight *
                         _modifiers.Result.AgentOpinionWeightMultiplier;
            AddToWeights(result, _balancing.Result.AgentOpinionNeutralWeightAddition, ref positiveWeight,
                ref negativeWeight, ref neutralWeight);
        }

        private void ApplyFactionOpinions(Agent agent, Agent partner, ref int positiveWeight, ref int negativeWeight,
            ref int neutralWeight)
        {
            var opinion = 0;
            ForEachFaction(type =>
            {
                var agentOpinion = agent.Opinions.GetOpinion(type);
                var partnerOpinion = partner.Opinions.GetOpinion(type);
                // Sums, over all faction types, how far apart the two agents' views are.
                opinion += Mathf.Abs(agentOpinion - partnerOpinion);
            });

            var factionTypeCount = FactionTypeExtensions.GetFactionTypeCount();
            // Half of the maximum per-faction gap is the neutral point. With 3 factions, a summed
            // difference of 0 gives 150/300 = 0.5 times the weight, 150 gives 0, and 300 gives
            // -0.5, which favours a negative outcome.
            var result = (50.0f * factionTypeCount - opinion) / (100.0f * factionTypeCount) *
                         _balancing.Result.FactionOpinionWeight *
                         _modifiers.Result.FactionOpinionWeightMultiplier;
            AddToWeights(result, _balancing.Result.FactionOpinionNeutralWeightAddition, ref positiveWeight,
                ref negativeWeight, ref neutralWeight);
        }

        private void ForEachFaction(Action<FactionType> action)
        {
            foreach (var type in Enums.GetValues<FactionType>())
            {
                action.Invoke(type);
            }
        }

        private void ApplyPersonality(Agent agent, Agent partner, ref int positiveWeight, ref int negativeWeight,
            ref int neutralWeight)
        {
            var agentBasicTraits = agent.BasicTraits;
            var partnerBasicTraits = partner.BasicTraits;
            // Agents with identical traits get 15/30 = 0.5 times the weight. A summed trait
            // difference above 15 turns the result negative.
            var result = (15.0f - (
                             Mathf.Abs(agentBasicTraits.Agreeableness.Value -
                                       partnerBasicTraits.Agreeableness.Value)
                             + Mathf.Abs(agentBasicTraits.Conscientiousness.Value -
                                         partnerBasicTraits.Conscientiousness.Value)
                             + Mathf.Abs(agentBasicTraits.Extraversion.Value -
                                         partnerBasicTraits.Extraversion.Value)
                             + Mathf.Abs(agentBasicTraits.Neuroticism.Value -
                                         partnerBasicTraits.Neuroticism.Value)
                             + Mathf.Abs(agentBasicTraits.OpennessToExperience.Value -
                                         partnerBasicTraits.OpennessToExperience.Value)
                         )) / 30.0f *
                         _balancing.Result.PersonalityWeight * _modifiers.Result.PersonalityWeightMultiplier;
            AddToWeights(result, _balancing.Result.PersonalityNeutralWeightAddition, ref positiveWeight,
                ref negativeWeight, ref neutralWeight);
        }

        private void ApplyTolerance(ref int positiveWeight, ref int negativeWeight, ref int neutralWeight)
        {
            // Tolerance is the same for every pair, so it shifts all interactions alike.
            var result = ToleranceBaseValue * _balancing.Result.ToleranceWeight *
                         _modifiers.Result.ToleranceWeightMultiplier;
            AddToWeights(result, _balancing.Result.ToleranceNeutralWeightAddition, ref positiveWeight,
                ref negativeWeight, ref neutralWeight);
        }

        private void AddToWeights(float result, int neutralAddition, ref int positiveWeight, ref int negativeWeight,
            ref int neutralWeight)
        {
            // Mathf.RoundToInt rounds halves to the even number, so 0.5 becomes 0 and counts as
            // neutral, while 2.4 adds 2 to the positive weight and -0.6 becomes -1, which adds 1
            // to the negative weight.
            var roundedResult = Mathf.RoundToInt(result);
            if (roundedResult > 0)
            {
                positiveWeight += roundedResult;
            }
            else if (roundedResult < 0)
            {
                // The rounded result is negative here, so subtracting it adds its size to the
                // negative weight.
                negativeWeight -= roundedResult;
            }
            else
            {
                // A result that rounds to zero adds the step's own neutral addition instead.
                neutralWeight += neutralAddition;
            }
        }

        /// <summary>
        /// Maps the tribe tolerance value from -3 to 3 onto the seven-entry table that Initialize
        /// checks.
        /// </summary>
        public float ToleranceBaseValue =>
            _balancing.Result.ToleranceBaseValues[_toleranceService.Tolerance.Value + 3];

        #endregion

        #region Effect

        /// <summary>
        /// Opinion and need changes apply equally to both agents. Faction effects then run once per
        /// faction type.
        /// </summary>
        private void ApplyEffect(Agent agent, Agent interactionPartner, InteractionResult result)
        {
            int agentOpinionChange;
            switch (result)
            {
                case InteractionResult.Positive:
                    agentOpinionChange = _balancing.Effect.PositiveInteractionAgentOpinionChange;
                    break;
                case InteractionResult.Negative:
                    agentOpinionChange = _balancing.Effect.NegativeInteractionAgentOpinionChange;
                    break;
                case InteractionResult.Neutral:
                    agentOpinionChange = _balancing.Effect.NeutralInteractionAgentOpinionChange;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }

            // The modifier offset is added to every outcome, and a total of zero skips the opinion
            // change.
            agentOpinionChange += _modifiers.Effect.AgentOpinionChangeOffset;

            if (agentOpinionChange != 0)
            {
                agent.Opinions.ChangeOpinion(interactionPartner.Id, agentOpinionChange);
                interactionPartner.Opinions.ChangeOpinion(agent.Id, agentOpinionChange);
            }

            int needChange;
            switch (result)
            {
                case InteractionResult.Positive:
                    needChange = _balancing.Effect.PositiveInteractionNeedChange;
                    break;
                case InteractionResult.Neutral:
                    needChange = _balancing.Effect.NeutralInteractionNeedChange;
                    break;
                case InteractionResult.Negative:
                    needChange = _balancing.Effect.NegativeInteractionNeedChange;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }

            if (needChange != 0)
            {
                agent.Needs.Social.Satisfy(needChange);
                interactionPartner.Needs.Social.Satisfy(needChange);
            }

            ForEachFaction(type => ApplyFactionEffect(type, agent, interactionPartner, result));
        }

        private void ApplyFactionEffect(FactionType type, Agent agent, Agent interactionPartner,
            InteractionResult result)
        {
            var agentOpinion = agent.Opinions.GetOpinion(type);
            var partnerOpinion = interactionPartner.Opinions.GetOpinion(type);
            // An agent with a neutral view of a faction neither sways nor is swayed by its partner
            // on that faction.
            var agentOpinionNeutral = agentOpinion.ToFactionOpinionCategory() ==
                                      FactionOpinionCategory.Neutral;
            var partnerOpinionNeutral = partnerOpinion.ToFactionOpinionCategory() ==
                                        FactionOpinionCategory.Neutral;

            if (agentOpinionNeutral && partnerOpinionNeutral)
            {
                return;
            }

            // The offsets are added before the final multiplication by each agent's own opinion
            // sign, so a positive offset strengthens each agent's existing leaning.
            var agentOpinionChange = _modifiers.Effect.FactionOpinionChangeOffset;
            agentOpinionChange += _modifiers.Effect.GetFactionOffset(type);

            var sameOpinionSign = MathExtensions.Sign(agentOpinion) == MathExtensions.Sign(partnerOpinion);
            int change;
            switch (result)
            {
                case InteractionResult.Positive:
                    change = _balancing.Effect.PositiveInteractionFactionOpinionChange;
                    break;
                case InteractionResult.Neutral:
                    change = _balancing.Effect.NeutralInteractionFactionOpinionChange;
                    break;
                case InteractionResult.Negative:
                    change = _balancing.Effect.NegativeInteractionFactionOpinionChange;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }

            // CeilToInt rounds upward, so 3 × 0.5 = 1.5 becomes 2, and -3 × 0.5 = -1.5 becomes -1.
            change = Mathf.CeilToInt(change * _modifiers.Effect.FactionOpinionChangeMultiplier);
            // Agents on opposite sides get the change negated. For example, with a positive change
            // of 5, an agent at +40 meeting a partner at -60 gets -5 × +1 and moves to 35, while
            // the partner gets -5 × -1 and moves to -55, so a positive interaction moderates both
            // views.
            if (sameOpinionSign)
            {
                agentOpinionChange += change;
            }
            else
            {
                agentOpinionChange += change * -1;
            }

            // Each agent's view moves only when its partner holds a non-neutral view.
            if (!partnerOpinionNeutral)
            {
                agent.Opinions.ChangeOpinion(type, agentOpinionChange * MathExtensions.Sign(agentOpinion));
            }

            if (!agentOpinionNeutral)
            {
                interactionPartner.Opinions.ChangeOpinion(type,
                    agentOpinionChange * MathExtensions.Sign(partnerOpinion));
            }
        }

        #endregion

        /// <summary>
        /// The social need value, from -3 to 3, is shifted to an index from 0 to 6 in the table
        /// checked in Initialize.
        /// </summary>
        private float GetSocialNeedProbabilityOffset(Agent agent) =>
            _balancing.Selection.SocialNeedProbabilityOffset[agent.Needs.Social.Value + 3];

        /// <summary>
        /// The same value + 3 indexing is used for extraversion.
        /// </summary>
        private float GetExtraversionProbabilityOffset(Agent agent) =>
            _balancing.Selection.ExtraversionProbabilityOffset[agent.BasicTraits.Extraversion.Value + 3];
    }
}
