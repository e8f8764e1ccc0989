using System;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    [Serializable]
    public class AgentIdOpinionTuple
    {
        [SerializeField] private int agentId;

        [SerializeField] private int opinion;

        public AgentIdOpinionTuple()
        {
        }

        public AgentIdOpinionTuple(int agentId, int opinion)
        {
            this.agentId = agentId;
            this.opinion = opinion;
        }

        public int AgentId => agentId;
        public int Opinion => opinion;
    }
}
