    /*
     * Runs a behaviour tree per subject and remembers which running node each subject is in, so
     * the next evaluation resumes there instead of starting from the root. The constructor walks
     * the tree once, calling Initialize on each running node and indexing it by its id, which must
     * be unique. Evaluate reads and rewrites the per-subject map, and Abort removes a subject from
     * it. RunningNodeEntryDtos and Update turn that map into entries and back, with Update
     * matching each entry to a node by its id.
     */
    using System.Collections.Generic;
    using RALVALOR.Core.Models;
    using RALVALOR.Core.Util.Logging;
    using UnityEngine;
    
    namespace RALVALOR.Core.BehaviourTree {

        /// <summary>
        ///     Base class for every behaviour.
        /// </summary>
        public abstract class Behaviour<T> : IBehaviour<T> where T : class, ISubject {
            private static readonly Util.Logging.Logger Logger = LoggerFactory.GetLogger(typeof(Behaviour));

            private readonly INode<T> _tree;
            /// <summary>
            /// Filled only by the constructor's walk; it is the lookup Update uses to turn a saved
            /// node id back into the node instance.
            /// </summary>
            private readonly IDictionary<int, IRunningNode<T>> _runningNodesByNodeId = new Dictionary<int, IRunningNode<T>>();

            /// <summary>
            /// Keyed by subject id. A subject has an entry only while its last evaluation returned
            /// Running or RunningPossibleInterruption, or after Update restored one for it.
            /// </summary>
            private readonly IDictionary<int, IRunningNode<T>> _runningNodesBySubject =
                new Dictionary<int, IRunningNode<T>>();

            protected Behaviour(INode<T> tree) {
                _tree = tree;
                InitializeRunningNodes(_tree);
            }

            /// <summary>
            ///     Dto for RunningNodes
            /// </summary>
            public IEnumerable<RunningNodeEntryDto> RunningNodeEntryDtos {
                get {
                    // Count, duration and status live inside the node and are read per subject id,
                    // so one node instance carries state for many subjects at once.
                    foreach ((var subjectId, var runningNode) in _runningNodesBySubject) {
                        var nodeCount = runningNode.GetCount(subjectId);
                        var nodeDuration = runningNode.GetDuration(subjectId);
                        var nodeStatus = runningNode.GetStatus(subjectId);

                        yield return new RunningNodeEntryDto(subjectId, runningNode.Id, nodeCount, nodeDuration, nodeStatus);
                    }
                }
            }
            
            public void Update(IEnumerable<RunningNodeEntryDto> dtos) {
                foreach (RunningNodeEntryDto dto in dtos) {
                    // Entries whose node id is not in this tree are skipped without error.
                    if (_runningNodesByNodeId.TryGetValue(dto.RunningNodeId, out IRunningNode<T> runningNode)) {
                        runningNode.SetCount(dto.SubjectId, dto.Count);
                        runningNode.SetDuration(dto.SubjectId, dto.Duration);
                        runningNode.SetStatus(dto.SubjectId, dto.Status);
                        
                        // If two entries share a subject id, the later one decides where that
                        // subject resumes.
                        _runningNodesBySubject[dto.SubjectId] = runningNode;
                    }
                }
            }

            /// <summary>
            ///     Travels the tree to evaluate a result for the context's subject.
            /// </summary>
            public virtual void Evaluate(Context<T> context) {
                T subject = context.Subject;
                Result<T> result;

                if (_runningNodesBySubject.TryGetValue(subject.Id, out IRunningNode<T> runningNode)) {
                    // An interruptible node lets the tree be re-evaluated from the root so another
                    // branch can take over; if the root lands on a different node, the old one is
                    // aborted first.
                    if (runningNode.GetStatus(subject.Id) == Status.RunningPossibleInterruption) {
                        result = _tree.Evaluate(context);
                        if (!result.Node.Equals(runningNode)) {
                            runningNode.Abort(context);
                        }
                    } else {
                        result = runningNode.Evaluate(context);
                    }

                    // The entry is dropped on both paths and is re-added below only if the new
                    // result is still running.
                    _runningNodesBySubject.Remove(subject.Id);
                } else {
                    result = _tree.Evaluate(context);
                }

                // Success, and any status not listed, leaves the subject without an entry, so its
                // next evaluation starts at the root.
                switch (result.Status) {
                    case Status.RunningPossibleInterruption:
                    case Status.Running:
                        // The cast requires any node reporting a running status to implement
                        // IRunningNode.
                        _runningNodesBySubject[subject.Id] = (IRunningNode<T>)result.Node;
                        break;
                    case Status.Failure:
                        Logger.LogWarning($"Behaviour should never fail completely: {subject}");
                        break;
                }
            }

            /// <summary>
            ///     Aborts the behaviour for the context's subject.
            /// </summary>
            public void Abort(Context<T> context) {
                T subject = context.Subject;
                if (_runningNodesBySubject.TryGetValue(subject.Id, out IRunningNode<T> runningNode)) {
                    // A node that is not abortable keeps running and keeps its entry.
                    if (!runningNode.IsAbortable) {
                        return;
                    }

                    runningNode.Abort(context);
                    _runningNodesBySubject.Remove(subject.Id);
                }
            }

            /// <summary>
            /// Depth-first, parent before children. Initialize runs before the duplicate check, so
            /// a node with a clashing id is still initialized before the exception.
            /// </summary>
            private void InitializeRunningNodes(INode<T> node) {
                if (node is IRunningNode<T> runningNode) {
                    runningNode.Initialize();

                    int nodeId = runningNode.Id;

                    // Ids must be unique because Update finds nodes by id alone; a clash stops
                    // construction.
                    if (_runningNodesByNodeId.ContainsKey(nodeId)) {
                        throw new System.ArgumentException($"id {nodeId} of node {node.Name} is already taken");
                    }

                    _runningNodesByNodeId.Add(nodeId, runningNode);
                }

                if (node is IParentNode<T> parentNode) {
                    foreach (INode<T> child in parentNode.Children) {
                        InitializeRunningNodes(child);
                    }
                }
            }
        }
    }
