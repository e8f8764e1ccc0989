using System;
using RALVALOR.Core.Models.Factions;
using UnityEngine;

namespace RALVALOR.Core.Models.Agents.Opinions
{
    [Serializable]
    public class FactionTypeOpinionTuple
    {
        [SerializeField] private FactionType factionType;

        [SerializeField] private int opinion;

        public FactionTypeOpinionTuple()
        {
        }

        public FactionTypeOpinionTuple(FactionType factionType, int opinion)
        {
            this.factionType = factionType;
            this.opinion = opinion;
        }

        public FactionType FactionType => factionType;
        public int Opinion => opinion;
    }
}
