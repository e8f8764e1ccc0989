/*
 * Holds three modifiable flags that limit an agent to rituals of one medicine type. Each flag's
 * serialized base goes through its own modifications object. CanJoin combines the effective flags
 * with the ritual's medicine data to decide whether the agent may attend. With no flags set, no
 * ritual is refused.
 */
using System;
using RALVALOR.Core.Balancings.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Modifications.Modifiers;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Medicine;
using RALVALOR.Core.Models.Rituals;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.Ritual
{
    [Serializable]
    public class AgentRitualModifiers
    {
        /// <summary>
        /// These three bases default to false, which means no medicine restriction.
        /// </summary>
        [SerializeField]
        private bool onlyAttendGreenMedicineRitual;
        [SerializeField]
        private bool onlyAttendRedMedicineRitual;
        [SerializeField]
        private bool onlyAttendYellowMedicineRitual;
        
        public IBoolModifications OnlyAttendGreenMedicineRitualModifications = new BoolModifications<AgentRitualModifiers>(
            AgentAttributeType.OnlyAttendGreenMedicineRitual,
            nameof(OnlyAttendGreenMedicineRitual),
            modifiers => modifiers.OnlyAttendGreenMedicineRitual);
        public IBoolModifications OnlyAttendRedMedicineRitualModifications = new BoolModifications<AgentRitualModifiers>(
            AgentAttributeType.OnlyAttendRedMedicineRitual,
            nameof(OnlyAttendRedMedicineRitual),
            modifiers => modifiers.OnlyAttendRedMedicineRitual);
        public IBoolModifications OnlyAttendYellowMedicineRitualModifications = new BoolModifications<AgentRitualModifiers>(
            AgentAttributeType.OnlyAttendYellowMedicineRitual,
            nameof(OnlyAttendYellowMedicineRitual),
            modifiers => modifiers.OnlyAttendYellowMedicineRitual);

        [Enabling(ModificationEffectTrend.Neutral)]
        public bool OnlyAttendGreenMedicineRitual => OnlyAttendGreenMedicineRitualModifications.Calculate(onlyAttendGreenMedicineRitual);
        [Enabling(ModificationEffectTrend.Neutral)]
        public bool OnlyAttendRedMedicineRitual => OnlyAttendRedMedicineRitualModifications.Calculate(onlyAttendRedMedicineRitual);
        [Enabling(ModificationEffectTrend.Neutral)]
        public bool OnlyAttendYellowMedicineRitual => OnlyAttendYellowMedicineRitualModifications.Calculate(onlyAttendYellowMedicineRitual);

        /// <summary>
        /// With no restriction flags on, it returns true for any ritual. With at least one flag on,
        /// a ritual using all medicine types is refused. Otherwise the ritual is allowed only if
        /// its MedicineType matches a set flag. Example: with green and red on, a Red ritual
        /// returns true and a Yellow ritual returns false.
        /// </summary>
        public bool CanJoin(IRitual ritual)
        {
           // This check comes before reading MedicineType, so a restricted agent never joins an
           // all-types ritual, even one whose medicine type would match a set flag.
           if (HasMedicineRestrictions && ritual.UsesAllMedicineTypes)
           {
               return false;
           }
           
           if (!HasMedicineRestrictions)
           {
               return true;
           }

           // Reached only when at least one flag is set and the ritual does not use all medicine
           // types.
           var ritualMedicineType = ritual.MedicineType;
           
           return (OnlyAttendGreenMedicineRitual && ritualMedicineType == MedicineType.Green)
                  || (OnlyAttendRedMedicineRitual && ritualMedicineType == MedicineType.Red)
                  || (OnlyAttendYellowMedicineRitual && ritualMedicineType == MedicineType.Yellow);
        }

        /// <summary>
        /// Evaluated on every access, so each call recalculates all three modified flags. CanJoin
        /// can read it twice.
        /// </summary>
        private bool HasMedicineRestrictions => OnlyAttendGreenMedicineRitual || OnlyAttendRedMedicineRitual || OnlyAttendYellowMedicineRitual;
    }
}
