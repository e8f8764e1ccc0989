/*
 * Moves TwiceBorn records between save data and the repository: Read stores every loaded record,
 * and Write replaces the saved list with the repository's current contents.
 */
using System.Linq;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.SpiritualUpgrades.Definitions.Upgrades.Green.TwiceBornUpgrade
{
    public class TwiceBornRepository : Repository<int, TwiceBornDto>, ITwiceBornRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.twiceBorn);
        }

        public override void Write(GameData data)
        {
            data.twiceBorn = FindAll().ToList();
        }
    }
}
