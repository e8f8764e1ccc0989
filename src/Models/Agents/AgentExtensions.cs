/*
 * Turns an Agent's C# events into UniRx observables through Observable.FromEvent. Its first lambda
 * adapts each event's own delegate type to the observer callback, so a handler is added on
 * subscribe and removed when the subscription is disposed. State-like streams (assigned building,
 * behaviour type, name, sprite library) begin with a current value, so subscribers get one at
 * once. Event-like streams (failures, medicine, interactions, journeys, targets) emit only when
 * their event fires. Two streams build on these: OnInteractionStatsChangedAsObservable, and the
 * sprite-library stream, which merges the agent's modification streams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.AgentBehaviour.Interactions;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Models.Agents.Variations;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Util;
using UniRx;

namespace RALVALOR.Core.Models.Agents
{
    public static class AgentExtensions
    {
        /// <summary>
        /// The handler takes no arguments, so the building is read from agent.AssignedBuilding at
        /// the moment the event fires. The StartWith value is read when this method runs, not when
        /// someone subscribes.
        /// </summary>
        public static IObservable<Optional<IWorkersBuilding>> OnAssignedBuildingChangedAsObservable(this Agent agent)
        {
            return Observable.FromEvent<AssignedBuildingChangedHandler, Optional<IWorkersBuilding>>(
                    h => () => { h(agent.AssignedBuilding); },
                    h => agent.OnAssignedBuildingChanged += h,
                    h => agent.OnAssignedBuildingChanged -= h)
                .StartWith(agent.AssignedBuilding);
        }

        /// <summary>
        /// As with the building stream, the new behaviour is read from the agent at event time, and
        /// the starting value is taken when this method is called.
        /// </summary>
        public static IObservable<BehaviourType> OnBehaviourTypeChangedAsObservable(this Agent agent)
        {
            return Observable.FromEvent<BehaviourTypeChangedHandler, BehaviourType>(
                    h => () => { h(agent.CurrentBehaviour); },
                    h => agent.OnBehaviourTypeChanged += h,
                    h => agent.OnBehaviourTypeChanged -= h)
                .StartWith(agent.CurrentBehaviour);
        }

        /// <summary>
        /// Forwards the failed behaviour type from the event argument and has no starting value.
        /// </summary>
        public static IObservable<BehaviourType> OnBehaviourFailedAsObservable(this Agent agent)
        {
            return Observable.FromEvent<BehaviourFailedHandler, BehaviourType>(
                h => activity => { h(activity); },
                h => agent.OnBehaviourFailed += h,
                h => agent.OnBehaviourFailed -= h);
        }

        /// <summary>
        /// Packs the event's two arguments into one Tuple so they travel as a single item.
        /// </summary>
        public static IObservable<Tuple<ResourceType, float>> OnMedicineConsumedAsObservable(this Agent agent)
        {
            return Observable.FromEvent<MedicineConsumedHandler, Tuple<ResourceType, float>>(
                h => (medicine, amount) => { h(Tuple.Create(medicine, amount)); },
                h => agent.OnMedicineConsumed += h,
                h => agent.OnMedicineConsumed -= h);
        }

        public static IObservable<AgentInteraction> OnInteractionPerformedAsObservable(this Agent agent)
        {
            return Observable.FromEvent<InteractionPerformedHandler, AgentInteraction>(
                h => interaction => h(interaction),
                h => agent.OnInteractionPerformed += h,
                h => agent.OnInteractionPerformed -= h);
        }

        public static IObservable<Unit> OnInteractionAttemptedAsObservable(this Agent agent)
        {
            // The event carries no data, so each firing becomes Unit.Default.
            return Observable.FromEvent<InteractionAttemptedHandler, Unit>(
                h => () => h(Unit.Default),
                h => agent.OnInteractionAttempted += h,
                h => agent.OnInteractionAttempted -= h);
        }

        /// <summary>
        /// Emits the agent itself once right away, then again after every performed or attempted
        /// interaction, so subscribers can reread its stats. Merge subscribes to both inner streams
        /// together.
        /// </summary>
        public static IObservable<Agent> OnInteractionStatsChangedAsObservable(this Agent agent)
        {
            return agent
                .OnInteractionPerformedAsObservable()
                .Select(_ => agent)
                .Merge(agent.OnInteractionAttemptedAsObservable().Select(_ => agent))
                .StartWith(agent);
        }

        /// <summary>
        /// Passes on the new name from the event argument and starts with the name held when this
        /// method runs.
        /// </summary>
        public static IObservable<string> OnNameChangedAsObservable(this Agent agent)
        {
            return Observable.FromEvent<NameChangedHandler, string>(
                    h =>
                        name =>
                        {
                            h(name);
                        },
                    h => agent.OnNameChanged += h,
                    h => agent.OnNameChanged -= h)
                .StartWith(agent.Name);
        }

        /// <summary>
        /// Emits the agent on every send and has no starting value; the return stream below has the
        /// same shape.
        /// </summary>
        public static IObservable<Agent> OnSentOnJourneyAsObservable(this Agent agent)
        {
            return Observable.FromEvent<SentOnJourneyHandler, Agent>(
                h => () => { h(agent); },
                h => agent.OnSentOnJourney += h,
                h => agent.OnSentOnJourney -= h);
        }

        public static IObservable<Agent> OnReturnedFromJourneyAsObservable(this Agent agent)
        {
            return Observable.FromEvent<ReturnedFromJourneyHandler, Agent>(
                h => () => { h(agent); },
                h => agent.OnReturnedFromJourney += h,
                h => agent.OnReturnedFromJourney -= h);
        }

        /// <summary>
        /// Forwards the target id carried by the event.
        /// </summary>
        public static IObservable<int> OnNewTargetAsObservable(this Agent agent)
        {
            return Observable.FromEvent<NewTargetAgentHandler, int>(
                h => (targetId) => { h(targetId); },
                h => agent.OnNewTarget += h,
                h => agent.OnNewTarget -= h);
        }
        
        /// <summary>
        /// Subscribes to every modification in VariationModifiers.AllModifications and drops the
        /// first value each one emits. Each later change from any of them rebuilds the whole
        /// sprite-library change. The method-group StartWith computes the initial change when a
        /// subscriber arrives.
        /// </summary>
        public static IObservable<AgentSpriteLibraryChange> OnAgentSpriteLibraryChangedAsObservable(this Agent agent)
        {
            return agent.VariationModifiers.AllModifications
                .Select(m => m.OnChangedAsObservable().Skip(1))
                .Merge()
                .Select(_ => GetAgentSpriteLibraryChange())
                .StartWith(GetAgentSpriteLibraryChange);

            // Reads augmentations and replacements inside agent.ModificationsContext.Run and
            // copies them into new lists. The returned change thus keeps its own snapshot, next to
            // the agent's current gender and variation.
            AgentSpriteLibraryChange GetAgentSpriteLibraryChange()
            {
                var augmentations = new List<AgentAugmentation>();
                var replacements = new List<AgentBodyReplacement>();
                agent.ModificationsContext.Run(() =>
                {
                    augmentations.AddRange(agent.VariationModifiers.Augmentations);
                    replacements.AddRange(agent.VariationModifiers.Replacements);
                });
                return new AgentSpriteLibraryChange(agent.Gender, agent.Variation, augmentations, replacements);
            }
        }
    }
}
