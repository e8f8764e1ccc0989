/*
 * Fluent builder that assembles a behaviour tree using a stack of open parent nodes. Composite and
 * decorator methods attach the new node to the node on top of the stack and push it. Leaf methods
 * only attach. End pops the top node. Build returns the node popped last, so the final End, which
 * closes the root, is what makes the tree available. GetInstance lets every call return the
 * concrete builder TK for chaining.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.BehaviourTree.Nodes;
using RALVALOR.Core.Models;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Tiles;
using RALVALOR.Core.Models.Tiles.Water;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;
using UnityEngine;

namespace RALVALOR.Core.BehaviourTree {
    public abstract class TreeBuilder<T, TK> where T : class, ISubject where TK : TreeBuilder<T, TK> {
        private readonly int? _subTreeId;

        /// <summary>
        /// The node on top is the parent of whatever the next call creates.
        /// </summary>
        private readonly Stack<IParentNode<T>> _parentNodeStack = new Stack<IParentNode<T>>();

        /// <summary>
        /// Set only by End, so after the last End it holds the root that Build returns.
        /// </summary>
        private IParentNode<T> _currentNode;

        protected TreeBuilder(int subTreeId) {
            _subTreeId = subTreeId;
        }

        protected TreeBuilder() {
            /* no sub tree id. */
        }

        /// <summary>
        /// Throws when the builder was made with the parameterless constructor, so every charging
        /// or ongoing leaf fails in such a builder.
        /// </summary>
        private int SubTreeId {
            get {
                if (_subTreeId == null) {
                    throw new ArgumentException("tree id is empty");
                }
                return _subTreeId.Value;
            }
        }

        protected abstract TK GetInstance();

        /// <summary>
        /// Gives a leaf that always succeeds and only sets the subject's step.
        /// </summary>
        public TK Do(BehaviourStep step) {
            // simple shortcut...
            return Do(step, _ => Status.Success);
        }

        public TK Do(BehaviourStep step, Func<Context<T>, Status> fn) {
            // Leaves need an open parent, so an action can never be the root.
            if (_parentNodeStack.Count == 0) {
                throw new ApplicationException("Can't create an unnested ActionNode, it must be a leaf node.");
            }
            var n = new ActionNode<T>(step, fn);
            _parentNodeStack.Peek().AddChild(n);
            return GetInstance();
        }

        // run time known 
        public TK Do(int id, BehaviourStep step, Func<Context<T>, float> durationFunc, Func<Context<T>, Status> doneFunction) {
            return Do(id, step, durationFunc, _ => { }, doneFunction);
        }

        /// <summary>
        /// The interval overload with a float duration; the running action defaults to doing
        /// nothing.
        /// </summary>
        public TK Do(int id, BehaviourStep step, Func<Context<T>, float> durationFunc, Func<Context<T>, int> allowInterruptionEveryFunc, Func<Context<T>, Status> doneFunction) {
            return Do(id, step, durationFunc, allowInterruptionEveryFunc, _ => { }, doneFunction);
        }

        // run time known 
        public TK Do(int id, BehaviourStep step, Func<Context<T>, int> durationFunc, Func<Context<T>, Status> doneFunction) {
            return Do(id, step, durationFunc, _ => { }, doneFunction);
        }

        // run time known 
        public TK Do(int id, BehaviourStep step, Func<Context<T>, float> durationFunc, Action<Context<T>> runningAction, Func<Context<T>, Status> doneFunction) {
            // Rounds the float duration to the nearest integer and clamps it to at least 1, so
            // ChargingNode never receives zero or a negative value. Example: 2.4 gives 2, and 0.3
            // rounds to 0 and is clamped to 1.
            return Do(id, step, context => Mathf.Clamp(Mathf.RoundToInt(durationFunc.Invoke(context)), 1, int.MaxValue), runningAction, doneFunction);
        }

        // run time known 
        public TK Do(int id,
                     BehaviourStep step,
                     Func<Context<T>, float> durationFunc,
                     Func<Context<T>, int> allowInterruptionEveryFunc,
                     Action<Context<T>> runningAction,
                     Func<Context<T>, Status> doneFunction) {
            return DoInternal(id,
                              step,
                              context => Mathf.Clamp(Mathf.RoundToInt(durationFunc.Invoke(context)), 1, int.MaxValue),
                              context => allowInterruptionEveryFunc.Invoke(context),
                              runningAction,
                              doneFunction);
        }

        // run time known
        public TK Do(int id, BehaviourStep step, Func<Context<T>, int> durationFunc, Action<Context<T>> runningAction, Func<Context<T>, Status> doneFunction) {
            // Returning null for the interval makes every tick before completion report plain
            // Running.
            return DoInternal(id, step, durationFunc, _ => null, runningAction, doneFunction);
        }

        private TK DoInternal(int id,
                              BehaviourStep step,
                              Func<Context<T>, int> durationFunc,
                              Func<Context<T>, int?> allowInterruptionEveryFunc,
                              Action<Context<T>> runningAction,
                              Func<Context<T>, Status> doneFunction) {
            if (_parentNodeStack.Count == 0) {
                throw new ApplicationException("Can't create an unnested ChargingNode, it must be a leaf node.");
            }
            // Example: sub tree 3 with id 7 gives node id 3007. Id 1007 in sub tree 2 gives the
            // same 3007, so ids only stay apart when kept within 0 to 999.
            var n = new ChargingNode<T>(SubTreeId * 1000 + id, step, durationFunc, runningAction, allowInterruptionEveryFunc);
            // The done function becomes the charging node's only child, so it runs on the tick the
            // duration is reached and sets the same step again.
            n.AddChild(new ActionNode<T>(step, doneFunction));
            _parentNodeStack.Peek().AddChild(n);
            return GetInstance();
        }

        public TK Do(int id, BehaviourStep step, Func<Context<T>, IRunning> startingFunc, bool abortable = true) {
            if (_parentNodeStack.Count == 0) {
                throw new ApplicationException("Can't create an unnested OngoingNode, it must be a leaf node.");
            }
            // The id uses the same SubTreeId * 1000 + id scheme as charging nodes.
            var n = new OngoingNode<T>(SubTreeId * 1000 + id, step, startingFunc) {IsAbortable = abortable};
            _parentNodeStack.Peek().AddChild(n);
            return GetInstance();
        }

        /// <summary>
        /// Each time the starting function is invoked, it moves the subject one step and returns
        /// that movement. When movementFunc yields null, it returns Done.Instance instead. Movement
        /// nodes are always created with abortable set to false.
        /// </summary>
        public virtual TK GoTo(int id, BehaviourStep step, Func<Context<T>, Movement?> movementFunc) {
            return Do(id, step, context => {
                                    Movement? movement = movementFunc.Invoke(context);
                                    if (movement == null) {
                                        return Done.Instance;
                                    }
                                    context.Subject.Move(movement.Value);
                                    return movement;
                                },
                      false);
        }

        /// <summary>
        /// The default condition accepts every building of the type.
        /// </summary>
        public virtual TK GoToBuilding<TBuilding>(int id, BehaviourStep step) where TBuilding : IBuilding {
            return GoToBuilding<TBuilding>(id, step, (_, _) => true);
        }

        public virtual TK GoToBuilding<TBuilding>(int id, BehaviourStep step, Func<Context<T>, TBuilding, bool> condition) where TBuilding : IBuilding {
            return Do(id, step, context => {
                                    // Buildings.NextTowards receives the condition already bound
                                    // to the current context.
                                    Movement? movement = context.Environment.Buildings.NextTowards<TBuilding>(building => condition(context, building));
                                    if (movement == null) {
                                        return Done.Instance;
                                    }
                                    context.Subject.Move(movement.Value);
                                    return movement;
                                },
                      false);
        }

        public virtual TK GoToBuilding<TBuilding, TOrder>(int id, BehaviourStep step, Func<Context<T>, TBuilding, bool> condition, Func<TBuilding, TOrder> orderByDescending) where TBuilding : IBuilding {
            return Do(id, step, context => {
                                    // Chooses, among buildings passing the condition, the one with
                                    // the highest orderByDescending key, then takes one
                                    // pathfinding step toward it. The target is chosen afresh on
                                    // each invocation, so the subject may switch buildings as the
                                    // keys change.
                                    TBuilding building = context.Environment.Buildings.All<TBuilding>().Where(b => condition(context, b)).OrderByDescending(orderByDescending).FirstOrDefault();
                                    if (building == null) {
                                        return Done.Instance;
                                    }
                                    Movement? movement = context.Environment.Pathfinding.NextTowards(building);
                                    if (movement == null) {
                                        return Done.Instance;
                                    }
                                    context.Subject.Move(movement.Value);
                                    return movement;
                                },
                      false);
        }

        /// <summary>
        /// Condition helpers push their ConditionNode, so each needs its own End after its child.
        /// </summary>
        public TK IsOnAssignedBuilding<TBuilding>() where TBuilding : IBuilding {
            return IsOnAssignedBuilding<TBuilding>((_, _) => true);
        }

        public TK IsOnAssignedBuilding<TBuilding>(Func<Context<T>, TBuilding, bool> condition) where TBuilding : IBuilding {
            return Condition($"Is on assigned {typeof(TBuilding).Name}", context => context.Environment.AssignedBuildings.IsOn<TBuilding>(building => condition(context, building)));
        }

        public TK IsAssignedBuildingInSight<TBuilding>() where TBuilding : IBuilding {
            return IsAssignedBuildingInSight<TBuilding>((_, _) => true);
        }

        public TK IsAssignedBuildingInSight<TBuilding>(Func<Context<T>, TBuilding, bool> condition) where TBuilding : IBuilding {
            return Condition($"Is assigned {typeof(TBuilding).Name} in sight", context => context.Environment.AssignedBuildings.IsInSight<TBuilding>(building => condition(context, building)));
        }

        public TK IsOnBuilding<TBuilding>() where TBuilding : IBuilding {
            return IsOnBuilding<TBuilding>((_, _) => true);
        }

        public TK IsOnBuilding<TBuilding>(Func<Context<T>, TBuilding, bool> condition) where TBuilding : IBuilding {
            return Condition($"Is on {typeof(TBuilding).Name}", context => context.Environment.Buildings.IsOn<TBuilding>(b => condition(context, b)));
        }

        public TK IsOnBuilding<TBuilding, TOrder>(Func<Context<T>, TBuilding, bool> condition, Func<TBuilding, TOrder> orderByDescending) where TBuilding : IBuilding {
            return Condition($"Is on {typeof(TBuilding).Name}", context => {
                                                                    // True only when the subject stands on the
                                                                    // top-ranked matching building, not merely on any
                                                                    // matching one; the reference check pins the check
                                                                    // to that exact instance.
                                                                    TBuilding building = context.Environment.Buildings.All<TBuilding>().Where(b => condition(context, b)).OrderByDescending(orderByDescending).FirstOrDefault();
                                                                    if (building == null) {
                                                                        return false;
                                                                    }
                                                                    return context.Environment.Buildings.IsOn<TBuilding>(b => ReferenceEquals(b, building) && condition(context, b));
                                                                });
        }

        public TK IsBuildingInSight<TBuilding>() where TBuilding : IBuilding {
            return IsBuildingInSight<TBuilding>((_, _) => true);
        }

        public TK IsBuildingInSight<TBuilding>(Func<Context<T>, TBuilding, bool> condition) where TBuilding : IBuilding {
            return Condition($"Is in sight {typeof(TBuilding).Name}", context => context.Environment.Buildings.IsInSight<TBuilding>(b => condition(context, b)));
        }

        /// <summary>
        /// All three parts must hold: the subject stands in water above None, the agent's behaviour
        /// asks it to stay out, and a dry tile is in sight. The &amp;&amp; operator skips the sight
        /// check when either earlier part is false.
        /// </summary>
        public TK NeedsToGetOutOfWater() {
            return Condition("Is in water and can see dry land",
                             (Context<T> context) =>
                                     context.Environment.Water.IsOn<ITileWater>(t => t.WaterLevel > WaterLevel.None)
                                  && context.Modifiers.Agent.Behaviour.StayOutOfWater
                                  && context.Environment.Water.IsInSight<ITileWater>(t => t.WaterLevel == WaterLevel.None));
        }


        public TK GoOutOfHighWater(int id, BehaviourStep behaviourStep) {
            // Any tile whose level is not High counts as a target, so shallow water is an
            // acceptable place to stop.
            return GoTo(id, behaviourStep, context => context.Environment.Water.NextTowards<ITileWater>(tileWater => tileWater.WaterLevel != WaterLevel.High));
        }


        /// <summary>
        /// Finds no candidate filter here; the choice of target is left to
        /// AssignedBuildings.NextTowards.
        /// </summary>
        public virtual TK GoToAssignedBuilding<TBuilding>(int id, BehaviourStep step) where TBuilding : IBuilding {
            return Do(id, step, context => {
                                    Movement? movement = context.Environment.AssignedBuildings.NextTowards<TBuilding>();
                                    if (movement == null) {
                                        return Done.Instance;
                                    }
                                    context.Subject.Move(movement.Value);
                                    return movement;
                                },
                      false);
        }


        public TK OnEvaluate(Action<Context<T>> action) {
            if (_parentNodeStack.Count == 0) {
                throw new ApplicationException("Can't call OnEvaluate on empty node stack.");
            }
            // Targets the last child of the open parent, so this call must directly follow the
            // leaf it decorates. After Condition, the open node is the condition itself, and an
            // empty child list makes Last throw InvalidOperationException.
            INode<T> node = _parentNodeStack.Peek().Children.Last();
            var onEvaluateNode = node as IOnEvaluateNode<T>;
            if (onEvaluateNode == null) {
                throw new ArgumentException($"Can't call OnEvaluate on node '{node.Name}' of type {node.GetType().Name}. It must implement IOnEvaluateNode.");
            }
            onEvaluateNode.OnEvaluate(action);
            return GetInstance();
        }

        public TK OnAbort(Action<Context<T>> action) {
            if (_parentNodeStack.Count == 0) {
                throw new ApplicationException("Can't call OnAbort on empty node stack.");
            }
            // The same lookup as OnEvaluate, but for nodes that accept an abort hook.
            INode<T> node = _parentNodeStack.Peek().Children.Last();
            if (!(node is IOnAbortNode<T> onEvaluateNode)) {
                throw new ArgumentException($"Can't call OnAbort on node '{node.Name}' of type {node.GetType().Name}. It must implement IOnAbortNode.");
            }
            onEvaluateNode.OnAbort(action);
            return GetInstance();
        }

        /// <summary>
        /// Uses the same one-step movement pattern as GoTo, aimed at the nearest tile of type TTile
        /// as chosen by Tiles.NextTowards.
        /// </summary>
        public TK GoToTile<TTile>(int id, BehaviourStep step) where TTile : ITile {
            return Do(id, step, context => {
                                    Movement? movement = context.Environment.Tiles.NextTowards<TTile>();
                                    if (movement == null) {
                                        return Done.Instance;
                                    }
                                    context.Subject.Move(movement.Value);
                                    return movement;
                                },
                      false);
        }

        public TK Condition(string name, Func<Context<T>, bool> fn) {
            var n = new ConditionNode<T>(name, fn);
            if (_parentNodeStack.Count == 0) {
                throw new ApplicationException("Can't create an unnested ConditionNode, it must be a leaf node.");
            }
            _parentNodeStack.Peek().AddChild(n);
            // Pushed so that the next node created becomes the condition's single child.
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK And(Func<Context<T>, bool> fn) {
            // Works only while a ConditionNode is the open node, so calls go right after Condition
            // and before anything nested under it is pushed. Peek on an empty stack throws
            // InvalidOperationException.
            if (_parentNodeStack.Peek() is ConditionNode<T> conditionNode) {
                conditionNode.And(fn);
            } else {
                throw new ArgumentException("And needs to be preceded by Condition");
            }
            return GetInstance();
        }

        public TK Condition(string name, Func<Context<T>, bool> fn, Action<Context<T>> onSuccess) {
            // onSuccess fires only when fn returns true, just before the child is evaluated.
            var n = new ConditionNode<T>(name, context => {
                                             var result = fn(context);
                                             if (result) {
                                                 onSuccess(context);
                                             }
                                             return result;
                                         });
            // With no open parent, Peek throws InvalidOperationException from the stack.
            _parentNodeStack.Peek().AddChild(n);
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK Random(string name) {
            var n = new RandomSelectorNode<T>(name);
            // Random, Selector and ScoreSelector may be the root: on an empty stack they are only
            // pushed.
            if (_parentNodeStack.Count > 0) {
                _parentNodeStack.Peek().AddChild(n);
            }
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK Probability(float probability) {
            var n = new StaticProbabilityNode<T>(probability);
            // Probability branches must sit directly under a Random, so each branch needs its End
            // before the next Probability.
            if (!(_parentNodeStack.Peek() is RandomSelectorNode<T>)) {
                throw new ArgumentException("Probability needs to be preceded by Random");
            }
            _parentNodeStack.Peek().AddChild(n);
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK Probability(Func<Context<T>, float> probabilityFunc) {
            var n = new DynamicProbabilityNode<T>(probabilityFunc);
            if (!(_parentNodeStack.Peek() is RandomSelectorNode<T>)) {
                throw new ArgumentException("Probability needs to be preceded by Random");
            }
            _parentNodeStack.Peek().AddChild(n);
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK Selector(string name = "Select") {
            var n = new SelectorNode<T>(name);
            if (_parentNodeStack.Count > 0) {
                _parentNodeStack.Peek().AddChild(n);
            }
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK ScoreSelector(string name = "Scoring") {
            var n = new ScoreSelectorNode<T>(name);
            if (_parentNodeStack.Count > 0) {
                _parentNodeStack.Peek().AddChild(n);
            }
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK Score(string name, Func<Context<T>, float?> scoreFunc, Action<Context<T>> onEvaluate) {
            // The Scoring overload adds and pushes the node itself; the returned builder is
            // discarded because this method returns GetInstance itself.
            Score(name, context => Scoring.FromScore(scoreFunc(context), true), onEvaluate);
            return GetInstance();
        }

        public TK Score(string name, Func<Context<T>, Scoring> scoringFunc, Action<Context<T>> onEvaluate) {
            var n = new DynamicScoreNode<T>(name, scoringFunc, onEvaluate);
            // Each Score branch must sit directly under a ScoreSelector and be closed with End
            // before the next one.
            if (_parentNodeStack.Count == 0 || !(_parentNodeStack.Peek() is ScoreSelectorNode<T>)) {
                throw new ArgumentException("Score needs to be preceded by ScoreSelector");
            }
            _parentNodeStack.Peek().AddChild(n);
            _parentNodeStack.Push(n);
            return GetInstance();
        }

        public TK Splice(INode<T> subTree) {
            if (subTree == null) {
                throw new ArgumentNullException(nameof(subTree));
            }
            if (_parentNodeStack.Count <= 0) {
                throw new ApplicationException("Can't splice an unnested sub-tree, there must be a parent-tree.");
            }
            // The spliced sub-tree is attached as-is and never pushed.
            _parentNodeStack.Peek().AddChild(subTree);
            // Also pops the open parent, so a splice closes that parent in the same call. Example:
            // after Selector().Splice(a), the selector is already closed, and a second Splice
            // would attach to the node beneath it.
            return End();
        }

        public INode<T> Build() {
            // Every pushed node must have been popped, so the number of End calls must match the
            // number of pushes.
            if (_parentNodeStack.Count != 0) {
                throw new ApplicationException($"End call is missing for node '{_parentNodeStack.Peek().Name}'");
            }
            if (_currentNode == null) {
                throw new ApplicationException("Can't create a behaviour tree with zero nodes");
            }
            return _currentNode;
        }

        public TK End() {
            if (_parentNodeStack.Count == 0) {
                throw new ApplicationException("End call was called one time too often for node " + _currentNode.Name);
            }
            // Each pop makes the popped node current, so the last End leaves the root here for
            // Build.
            _currentNode = _parentNodeStack.Pop();
            return GetInstance();
        }
    }
}
