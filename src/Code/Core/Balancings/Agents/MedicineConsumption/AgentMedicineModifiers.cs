/*
 * Groups the green, red and yellow medicine auto-production chances. Each is an
 * AgentMedicineAutoProductionModifiers constructed with its own attribute type. The pairing of
 * colour and attribute is fixed in these field initializers, so swapping an argument would tie one
 * colour's chance to another colour's attribute.
 */
using System;
using RALVALOR.Core.Models.Agents;
using UnityEngine;

namespace RALVALOR.Core.Balancings.Agents.MedicineConsumption
{
    [Serializable]
    public class AgentMedicineModifiers
    {
        [SerializeField]
        private AgentMedicineAutoProductionModifiers greenAutoProduction = new AgentMedicineAutoProductionModifiers(AgentAttributeType.GreenMedicineAutoProduction);

        public AgentMedicineAutoProductionModifiers GreenAutoProduction => greenAutoProduction;

        [SerializeField]
        private AgentMedicineAutoProductionModifiers redAutoProduction = new AgentMedicineAutoProductionModifiers(AgentAttributeType.RedMedicineAutoProduction);

        public AgentMedicineAutoProductionModifiers RedAutoProduction => redAutoProduction;

        [SerializeField]
        private AgentMedicineAutoProductionModifiers yellowAutoProduction = new AgentMedicineAutoProductionModifiers(AgentAttributeType.YellowMedicineAutoProduction);

        public AgentMedicineAutoProductionModifiers YellowAutoProduction => yellowAutoProduction;
    }
}
