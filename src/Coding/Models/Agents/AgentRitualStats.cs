using System.Collections.Generic;
using RALVALOR.Core.Models.Medicine;

namespace RALVALOR.Core.Models.Agents
{
    public class AgentRitualStats
    {

        private readonly ISet<MedicineType> _attendedMedicineTypes;

        public IEnumerable<MedicineType> AttendedMedicineTypes => _attendedMedicineTypes;

        public AgentRitualStats(IEnumerable<MedicineType> alreadyAttendedMedicineTypes)
        {
            // Copying the input into a new HashSet drops duplicates and keeps later changes to the
            // passed sequence out of these stats.
            _attendedMedicineTypes = new HashSet<MedicineType>(alreadyAttendedMedicineTypes);
        }

        public bool HasAttendedRitual(MedicineType medicineType)
        {
            return _attendedMedicineTypes.Contains(medicineType);
        }

        /// <summary>
        /// Adding a type that is already recorded leaves the set unchanged.
        /// </summary>
        public void RegisterAttendedRitual(MedicineType medicineType)
        {
            _attendedMedicineTypes.Add(medicineType);
        }
    }
}
