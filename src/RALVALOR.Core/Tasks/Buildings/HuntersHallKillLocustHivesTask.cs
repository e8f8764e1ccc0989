/*
 * Sends an agent after locust hives. PreconditionFulfilled holds whenever any hive is in sight.
 * Behaviour's selector stabs a hive the agent stands on, otherwise stalks toward the next visible
 * hive, and otherwise ends the task. The stab's duration in ticks and its damage both come from
 * the hunters hall balancing values.
 */
using RALVALOR.Core.AgentBehaviour;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Locust.Hives;

namespace RALVALOR.Core.Tasks.Buildings
{
    public static class HuntersHallKillLocustHivesTask
    {
        public static bool PreconditionFulfilled(Context<Agent> context) =>
            context.Environment.LocustHives.IsInSight<ILocustHive>();

        /// <summary>
        /// Standing on a hive is checked before sighting one, so the agent attacks where it stands
        /// rather than moving off toward another hive.
        /// </summary>
        public static readonly INode<Agent> Behaviour = new AgentTreeBuilder(AgentBehaviourTreeId.HunterHallKillLocustTask)
            .Selector("Select")
                .Condition("Is on locust hive", context =>
                    context.Environment.LocustHives.IsOn<ILocustHive>())
                .Do(id: 2, BehaviourStep.HuntersHall_KillingLocustHives,
                    context => context.Balancing.Buildings.HuntersHall.KillLocustHivesTask.StabbingDurationInTicks,
                    context =>
                    {
                        // Damage is applied only when the hive underfoot is the concrete
                        // LocustHive type and not merely any ILocustHive. The step reports Success
                        // either way.
                        if (context.Environment.LocustHives.IsOn<LocustHive>())
                        {
                            context.Environment.LocustHives.DoOn<ILocustHive>(locustHive =>
                                locustHive.Damage(context.Balancing.Buildings.HuntersHall.KillLocustHivesTask.StabbingDamage));
                        }

                        return Status.Success;
                    })
                    .AndPerform(AgentAnimation.Stabbing, RightHandEquipment.Spear)
                .End()
                .Condition("Can see locust hive", context =>
                    context.Environment.LocustHives.IsInSight<ILocustHive>())
                .GoTo(id: 1, step: BehaviourStep.HuntersHall_GoingAfterLocustHives,
                    movementFunc: context =>
                        context.Environment.LocustHives.NextTowards<ILocustHive>())
                .AndPerform(AgentAnimation.Stalking, RightHandEquipment.Spear)
                .End()
                .Do(BehaviourStep.None, context =>
                {
                    // With no hive in sight, CurrentBehaviour is reset to None, so the agent
                    // leaves this task and idles.
                    context.Subject.CurrentBehaviour = BehaviourType.None;
                    return Status.Success;
                })
                .AndPerform(AgentAnimation.Idle)
            .End()
            .Build();
    }
}
