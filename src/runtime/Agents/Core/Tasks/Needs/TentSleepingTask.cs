/*
 * Lets an agent sleep in a tent. It walks to an active tent with a free bed, registers in the bed
 * and is hidden while it sleeps. Behaviour tries its branches in order, so the sleep-need check
 * runs before any further sleep. The done, fallback and abort paths all release the bed and show
 * the agent again.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Tasks.Needs
{
    public static class TentSleepingTask
    {
        /// <summary>
        /// True if either a free bed in an active tent is visible, or the agent already stands on
        /// an active tent where it holds a bed.
        /// </summary>
        public static bool PreconditionFulfilled(Context<Agent> context)
            => context.Environment.Buildings.IsInSight<Tent>(tent => tent.Active && tent.Beds.HasCapacityLeft)
               || context.Environment.Buildings.IsOn<Tent>(tent => tent.Active && tent.Beds.IsRegistered(context.Subject));

        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.TentSleepingTask)
            .Selector("Select")

            .Condition("Enough slept", context => context.Subject.Needs.Sleep.Value >= 3)
            .Do(
                BehaviourStep.TentSleeping_DoneSleeping,
                context =>
                {
                    // Once the sleep need reaches 3, this undoes what the "On Tent" check did: it
                    // releases the bed and shows the agent.
                    context.Environment.Buildings.DoOn<Tent>(tent => tent.Beds.Unregister(context.Subject));
                    context.Subject.Visibility.Show();
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                }
            )
            .AndPerform(AgentAnimation.Stand)
            .End()

            .Condition("On Tent", context =>
            {
                var agent = context.Subject;
                var environment = context.Environment.Buildings;

                // A bed the agent already holds counts here even if the tent is no longer active.
                if (environment.IsOn<Tent>(tent => tent.Beds.IsRegistered(agent)))
                {
                    return true;
                }

                // This condition has a side effect: on an active tent with room, it claims a bed
                // and hides the agent before the sleeping step runs.
                if (environment.IsOn<Tent>(tent => tent.Active && tent.Beds.HasCapacityLeft))
                {
                    environment.DoOn<Tent>(tent => tent.Beds.Register(agent));
                    context.Subject.Visibility.Hide();
                    return true;
                }

                return false;
            })
            .Do(
                1,
                BehaviourStep.TentSleeping_Sleeping,
                context => context.Balancing.Buildings.Tent.SleepingTask.SleepingTicks
                           * context.Modifiers.Buildings.Tent.SleepingTask.SleepingTimeMultiplier,
                _ => { },
                context =>
                {
                    // Fear rises only when the modifier is positive. The gain is the sleep length
                    // in hours times the per-hour modifier. Example: 120 ticks with a multiplier
                    // of 1.5 at 60 ticks per hour gives 3 hours, and a modifier of 2 adds 6 fear.
                    if (context.Modifiers.Buildings.Tent.FearGainPerHourOfSleep > 0)
                    {
                        var fearGain = context.Balancing.Buildings.Tent.SleepingTask.SleepingTicks
                                       * context.Modifiers.Buildings.Tent.SleepingTask.SleepingTimeMultiplier
                                       / Tick.TicksPerHour
                                       * context.Modifiers.Buildings.Tent.FearGainPerHourOfSleep;
                        context.Subject.Fear.ChangeValue(fearGain);
                    }
                    
                    // Satisfy(1) is applied once for each completed sleep step, and the first
                    // branch ends the task when the value reaches 3.
                    context.Subject.Needs.Sleep.Satisfy(1);
                    return Status.Success;
                }
            )
            .AndPerform(AgentAnimation.Idle)
            .OnAbort(context =>
            {
                // If sleep is interrupted, this releases the bed and shows the agent, so it is not
                // left hidden or holding a bed.
                context.Environment.Buildings.DoOn<Tent>(tent => tent.Beds.Unregister(context.Subject));
                context.Subject.Visibility.Show();
            })
            .End()

            .Condition("Can see Tent",
                context => context.Environment.Buildings.IsInSight<Tent>(tent => tent.Active && tent.Beds.HasCapacityLeft))
            .GoToBuilding<Tent>(
                2,
                BehaviourStep.TentSleeping_GoingToBed,
                (_, tent) => tent.Active && tent.Beds.HasCapacityLeft
            )
            .AndPerform(AgentAnimation.Walk)
            .End()

            .Condition("Else", _ => true)
            .Do(
                BehaviourStep.TentSleeping_DoneSleeping,
                context =>
                {
                    // Reached when no tent is usable. It releases any bed and shows the agent, as
                    // the done-sleeping branch does, before ending the task.
                    context.Environment.Buildings.DoOn<Tent>(tent => tent.Beds.Unregister(context.Subject));
                    context.Subject.Visibility.Show();
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                }
            )
            .AndPerform(AgentAnimation.Stand)

            .End()
            .End()
            .Build();
    }
}
