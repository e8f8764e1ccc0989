    /*
     * Carries four lists of running-node entries, one for each behaviour kind, as one serializable
     * unit. Private SerializeField fields hold the data, and read-only properties expose it.
     */
    using System;
    using System.Collections.Generic;
    using RALVALOR.Core.Persistence;
    using UnityEngine;
    
    namespace RALVALOR.Core.BehaviourTree {
    
        /// <summary>
        ///     Dto for serializing the RunningNodes.
        /// </summary>
        [Serializable]
        public class BehavioursDto : IDto {
            /// <summary>
            /// Unity serializes these fields by name, so renaming one changes how stored data maps
            /// onto it.
            /// </summary>
            [SerializeField] private List<RunningNodeEntryDto> agentRunningNodeEntries;
            [SerializeField] private List<RunningNodeEntryDto> antelopeRunningNodeEntries;
            [SerializeField] private List<RunningNodeEntryDto> outpostCaravanRunningNodeEntries;
            [SerializeField] private List<RunningNodeEntryDto> tradeCaravanRunningNodeEntries;

            /// <summary>
            /// The lists are kept by reference, not copied, so later changes to a passed list show
            /// up in the dto.
            /// </summary>
            public BehavioursDto(List<RunningNodeEntryDto> agentRunningNodeEntries,
                List<RunningNodeEntryDto> antelopeRunningNodeEntries,
                List<RunningNodeEntryDto> outpostCaravanRunningNodeEntries,
                List<RunningNodeEntryDto> tradeCaravanRunningNodeEntries) {
                this.agentRunningNodeEntries = agentRunningNodeEntries;
                this.antelopeRunningNodeEntries = antelopeRunningNodeEntries;
                this.outpostCaravanRunningNodeEntries = outpostCaravanRunningNodeEntries;
                this.tradeCaravanRunningNodeEntries = tradeCaravanRunningNodeEntries;
            }

            /// <summary>
            /// Leaves all four lists null.
            /// </summary>
            public BehavioursDto() {
            }

            /// <summary>
            /// Each property returns the stored list itself, so a caller that changes it changes
            /// the dto.
            /// </summary>
            public List<RunningNodeEntryDto> AgentRunningNodeEntries => agentRunningNodeEntries;
            public List<RunningNodeEntryDto> AntelopeRunningNodeEntries => antelopeRunningNodeEntries;
            public List<RunningNodeEntryDto> OutpostCaravanRunningNodeEntries => outpostCaravanRunningNodeEntries;
            public List<RunningNodeEntryDto> TradeCaravanRunningNodeEntries => tradeCaravanRunningNodeEntries;
        }
    }
