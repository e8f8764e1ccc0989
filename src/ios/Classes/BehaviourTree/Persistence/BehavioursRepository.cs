/*
 * Moves the single behaviours dto between GameData and the repository: Read stores
 * data.behaviours, and Write puts the stored dto back.
 */
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.BehaviourTree {
    public class BehavioursRepository : SingleRepository<BehavioursDto>, IBehavioursRepository {
        public override void Read(GameData data) {
            Save(data.behaviours);
        }

        public override void Write(GameData data) {
            data.behaviours = FindOne().Value;
        }
    }
}
