/*
 * Moves medicine collection DTOs between the save data and this repository: Read hands the saved
 * list to SaveAll, and Write replaces that list with what FindAll returns.
 */
using System.Linq;
using RALVALOR.Core.Models.Quadrants;
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.Models.Medicine.Collection
{
    public class MedicineCollectionRepository : Repository<QuadrantId, MedicineCollectionDto>,
        IMedicineCollectionRepository
    {
        public override void Read(GameData data)
        {
            SaveAll(data.medicineCollections);
        }

        public override void Write(GameData data)
        {
            data.medicineCollections = FindAll().ToList();
        }
    }
}
