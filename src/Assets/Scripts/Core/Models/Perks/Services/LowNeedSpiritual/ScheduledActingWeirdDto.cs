/*
 * Stores, for each scheduled tick, the ids of agents due to start acting weird, and copies those
 * records between the repository and the save data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.Perks.Services.LowNeedSpiritual
{
    [Serializable]
    public class ScheduledActingWeirdDto : IDto<int>
    {
        [SerializeField]
        private int id;
        [SerializeField]
        private List<int> agentsToStartActingWeird;
        
        public ScheduledActingWeirdDto() {}

        public ScheduledActingWeirdDto(int scheduledTick, List<int> agentsToStartActingWeird)
        {
            // The tick doubles as the record id, so the repository holds at most one record per
            // tick.
            id = scheduledTick;
            this.agentsToStartActingWeird = agentsToStartActingWeird;
        }

        public int Id => id;
        public IList<int> AgentsToStartActingWeird => agentsToStartActingWeird;
    }
    
    public class ScheduledActingWeirdRepository : 
        IntKeyRepository<ScheduledActingWeirdDto>, IScheduledActingWeirdRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.scheduledActingWeird);
        }

        public override void Write(GameData data)
        {
            // Replaces the save data's list with a snapshot of every stored record.
            data.scheduledActingWeird = FindAll().ToList();
        }
    }
    
}
