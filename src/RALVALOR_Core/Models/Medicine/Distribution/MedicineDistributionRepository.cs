/*
 * Moves per-quadrant medicine distribution DTOs between the save data and this repository: Read
 * passes the saved list to SaveAll, and Write replaces it with FindAll's contents.
 */
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Medicine.Distribution
{ 
    public class MedicineDistributionRepository : Repository<QuadrantId, MedicineDistributionsDto>, IMedicineEffectRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.medicineDistributions);
        }

        public override void Write(GameData data)
        {
            data.medicineDistributions = FindAll().ToList();
        }
    }
}
