/*
 * Extends the generic behaviour-tree builder for agents so that tree steps also drive the agent's
 * animation and its right-hand, shoulder and front equipment. Every public AndPerform overload
 * fills the slots it is not given with None and passes everything to one private method. That
 * method registers an evaluation callback which sets the animation and all three slots. The
 * movement overrides chain a Walk callback after the base step, while the water and
 * special-position helpers call the base GoTo directly and choose an animation themselves or not
 * at all. The condition helpers test the agent's position against the positions a building
 * exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Agents.Equipment;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using RALVALOR.Core.Util.Logging;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.AgentBehaviour
{
    public class AgentTreeBuilder : TreeBuilder<Agent, AgentTreeBuilder>
    {
        /// <summary>
        /// The subtree id enum is cast to its integer value for the base builder.
        /// </summary>
        public AgentTreeBuilder(AgentBehaviourTreeId subTreeId) : base((int)subTreeId) { }

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(AgentTreeBuilder));

        public AgentTreeBuilder()
        {
        }

        /// <summary>
        /// Because the shared implementation assigns all three slots, this clears the shoulder and
        /// front equipment as well as equipping the right hand.
        /// </summary>
        public AgentTreeBuilder AndPerform(AgentAnimation animation, RightHandEquipment rightHandEquipment)
        {
            return AndPerform(animation, rightHandEquipment, ShoulderEquipment.None, _ => FrontEquipment.None);
        }

        public AgentTreeBuilder AndPerform(AgentAnimation animation, ShoulderEquipment shoulderEquipment)
        {
            return AndPerform(animation, RightHandEquipment.None, shoulderEquipment, _ => FrontEquipment.None);
        }

        public AgentTreeBuilder AndPerform(AgentAnimation animation, FrontEquipment frontEquipment)
        {
            return AndPerform(animation, RightHandEquipment.None, ShoulderEquipment.None, _ => frontEquipment);
        }
        
        /// <summary>
        /// The front equipment is computed from the context on each evaluation, so its consistency
        /// check against the animation can only run inside the callback.
        /// </summary>
        public AgentTreeBuilder AndPerform(AgentAnimation animation, Func<Context<Agent>, FrontEquipment> frontEquipmentFunc)
        {
            return AndPerform(animation, RightHandEquipment.None, ShoulderEquipment.None, frontEquipmentFunc);
        }
        
        public AgentTreeBuilder AndPerform(AgentAnimation animation)
        {
            return AndPerform(animation, RightHandEquipment.None, ShoulderEquipment.None, _ => FrontEquipment.None);
        }

        /// <summary> Modifies the equipment based on the given resource based on the animation it preforms. 
        /// The resource should therefore be specific with a shoulder/front animation it has. </summary>
        public AgentTreeBuilder SmartAndPerformForResource(Func<Context<Agent>, ResourceType> resourceFunc)
        {
            // The resource's own walk animation decides which slot holds it. A shoulder walk puts
            // on the resource's shoulder equipment and clears the other slots, a front walk does
            // the same for the front slot, and any other animation empties all three. Unlike
            // AndPerform, the equipment is changed before the animation starts.
            return OnEvaluate(context =>
            {
                var resourceType = resourceFunc.Invoke(context);
                var animation = resourceType.GetWalkAnimation();
                if (animation is AgentAnimation.WalkWithSmallShoulderEquipment or AgentAnimation.WalkWithLargeShoulderEquipment)
                {
                    context.Subject.Equipment.ChangeFront(FrontEquipment.None);
                    context.Subject.Equipment.ChangeShoulder(resourceType.GetShoulderEquipment());
                    context.Subject.Equipment.ChangeRightHand(RightHandEquipment.None);
                }
                else if (animation == AgentAnimation.WalkWithFrontEquipment)
                {
                    context.Subject.Equipment.ChangeFront(resourceType.GetFrontEquipment());
                    context.Subject.Equipment.ChangeShoulder(ShoulderEquipment.None);
                    context.Subject.Equipment.ChangeRightHand(RightHandEquipment.None);
                }
                else
                {
                    context.Subject.Equipment.ChangeFront(FrontEquipment.None);
                    context.Subject.Equipment.ChangeShoulder(ShoulderEquipment.None);
                    context.Subject.Equipment.ChangeRightHand(RightHandEquipment.None);
                }
                context.Subject.PerformAnimation(animation);
            });
        }

        private AgentTreeBuilder AndPerform(AgentAnimation animation, RightHandEquipment rightHandEquipment, ShoulderEquipment shoulderEquipment, Func<Context<Agent>, FrontEquipment> frontEquipmentFunc)
        {
            // The shoulder value is fixed, so this check runs once, when the tree is built. It
            // only warns, and only for walk animations: shoulder equipment whose walk animation is
            // WalkWithLargeShoulderEquipment, paired with plain Walk, logs a warning but the step
            // is still built.
            if (shoulderEquipment != ShoulderEquipment.None
                && animation.IsWalkAnimation()
                && shoulderEquipment.GetWalkAnimation() != animation)
            {
                Logger.LogWarning($"Use {shoulderEquipment.GetWalkAnimation()} as an animation when {shoulderEquipment} is used as the shoulder equipment");
            }
            return OnEvaluate(context =>
            {
                var frontEquipment = frontEquipmentFunc.Invoke(context);
                // This is the same check for the front slot, but it repeats on every evaluation,
                // so a mismatch is logged each time the node runs.
                if (frontEquipment != FrontEquipment.None
                    && animation.IsWalkAnimation()
                    && frontEquipment.GetWalkAnimation()! != animation)
                {
                    Logger.LogWarning($"Use {frontEquipment.GetWalkAnimation()} as an animation when {frontEquipment} is used as the front equipment");
                }
                // All three slots are assigned every time, so any slot passed as None is cleared
                // rather than left as it was.
                context.Subject.PerformAnimation(animation);
                context.Subject.Equipment.ChangeRightHand(rightHandEquipment);
                context.Subject.Equipment.ChangeShoulder(shoulderEquipment);
                context.Subject.Equipment.ChangeFront(frontEquipment);
            });
        }
        
        public override AgentTreeBuilder GoTo(int id, BehaviourStep step,
            Func<Context<Agent>, Movement?> movementFunc)
        {
            // A Walk callback is chained after the base movement step, and it also empties all
            // three equipment slots.
            return base.GoTo(id, step, movementFunc)
                .AndPerform(AgentAnimation.Walk);
        }

        public override AgentTreeBuilder GoToBuilding<TBuilding>(int id, BehaviourStep step)
        {
            return base.GoToBuilding<TBuilding>(id, step)
                .AndPerform(AgentAnimation.Walk);
        }
        
        public override AgentTreeBuilder GoToBuilding<TBuilding>(int id, BehaviourStep step, Func<Context<Agent>, TBuilding, bool> condition)
        {
            return base.GoToBuilding<TBuilding>(id, step, condition)
                .AndPerform(AgentAnimation.Walk);
        }
        
        public override AgentTreeBuilder GoToBuilding<TBuilding, TOrder>(int id, BehaviourStep step, Func<Context<Agent>, TBuilding, bool> condition, Func<TBuilding, TOrder> orderByDescending)
        {
            return base.GoToBuilding(id, step, condition, orderByDescending)
                .AndPerform(AgentAnimation.Walk);
        }

        public override AgentTreeBuilder GoToAssignedBuilding<TBuilding>(int id, BehaviourStep step)
        {
            return base.GoToAssignedBuilding<TBuilding>(id, step)
                .AndPerform(AgentAnimation.Walk);
        }

        /// <summary>
        /// The base builder's fluent methods use this so that chains keep the derived type.
        /// </summary>
        protected override AgentTreeBuilder GetInstance()
        {
            return this;
        }

        public AgentTreeBuilder SwimOrWalkOutOfWater(int id, BehaviourStep behaviourStep)
        {
            // This calls base.GoTo rather than this class's override, so no Walk callback is
            // chained; the movement function picks the animation itself.
            return base.GoTo(id, behaviourStep, context =>
            {
                // This is the next step towards any tile without water. It can be null, which the
                // swim check below allows for.
                var movement = context.Environment.Water.NextTowards<Models.Tiles.Water.ITileWater>(
                    tileWater => tileWater.WaterLevel == WaterLevel.None);
                
                // Swimming is chosen only when the agent stands on high water, a step exists, and
                // the neighbouring tile at the step's destination is also high water. Standing on
                // high water with a next tile at any lower level gives Walk. First throws if no
                // neighbour has the destination position.
                var swim = context.Environment.Tiles.IsOn<Models.Tiles.ITile>(tile => 
                    tile.TileWater.WaterLevel == WaterLevel.High)
                    && movement != null
                    && context.Environment.Tiles.IsOn<Models.Tiles.ITile>(tile => tile.NeighbouringTilesExclusive
                            .First(t => t.Position.Equals(movement!.Value.To))
                            .TileWater.WaterLevel == WaterLevel.High);
                context.Subject.PerformAnimation(swim ? AgentAnimation.Swimming : AgentAnimation.Walk);
                context.Subject.Equipment.ChangeRightHand(RightHandEquipment.None);
                context.Subject.Equipment.ChangeShoulder(ShoulderEquipment.None);
                context.Subject.Equipment.ChangeFront(FrontEquipment.None);
                // The movement is handed back to the base step unchanged, even when it is null.
                return movement;
            });
        }
        
        public AgentTreeBuilder GoToSpecialPositionOfBuilding<TBuilding>(int id, BehaviourStep behaviourStep,
            Func<TBuilding, IEnumerable<Position>> specialPositionFunc)
            where TBuilding : IBuilding
        {
            return base.GoTo(id, behaviourStep, context =>
            {
                // Only the first building of this type is used.
                var building = context.Environment.Buildings.All<TBuilding>().FirstOrDefault()!;
                // A random special position is tried first. If pathfinding gives no step towards
                // it, a random tile of the building is tried instead, and the result is null if
                // both fail.
                return context.Environment.Pathfinding.NextTowards(specialPositionFunc.Invoke(building).TakeRandomOne())
                       ?? context.Environment.Pathfinding.NextTowards(building.Positions.TakeRandomOne());
            });
        }

        public AgentTreeBuilder IsOnSpecialPositionOfBuilding<TBuilding>(string name, Func<TBuilding, IEnumerable<Position>> specialPositionFunc, Func<Context<Agent>, TBuilding, bool> condition)
            where TBuilding: IBuilding
        {
            return Condition(name, context =>
            {
                var building = context.Environment.Buildings.All<TBuilding>().FirstOrDefault()!;
                // Both parts are computed before they are combined, so the condition still runs
                // when the agent is off the special positions.
                var resultPosition = specialPositionFunc.Invoke(building).ToList().Contains(context.Subject.CurrentPosition);
                var result = condition.Invoke(context, building);
                return resultPosition && result;
            });
        }

        public AgentTreeBuilder IsNotOnSpecialPositionOfBuilding<TBuilding>(string name, Func<TBuilding, IEnumerable<Position>> specialPositionFunc)
            where TBuilding : IBuilding
        {
            return Condition(name, context =>
            {
                var building = context.Environment.Buildings.All<TBuilding>().FirstOrDefault()!;
                // This is true when the current position matches none of the special positions,
                // which includes the case where the building exposes none.
                return !specialPositionFunc.Invoke(building).Contains(context.Subject.CurrentPosition);
            });
        }
        public AgentTreeBuilder IsNotOnSpecialPositionOfBuilding<TBuilding>(string name, Func<TBuilding, IEnumerable<Position>> specialPositionFunc, Func<Context<Agent>, TBuilding, bool> condition)
            where TBuilding : IBuilding
        {
            return Condition(name, context =>
            {
                var building = context.Environment.Buildings.All<TBuilding>().FirstOrDefault()!;
                var resultPosition =
                    specialPositionFunc.Invoke(building).Contains(context.Subject.CurrentPosition);
                var result = condition.Invoke(context, building);
                // This is true only when the agent is off every special position and the condition
                // holds; the condition is evaluated in either case.
                return !resultPosition && result;
            });
        }
    }
}
