/*
 * Gives each agent a chance to consume one unit of each medicine automatically.
 * AgentMedicineAutoConsumption builds one AgentSingleMedicineConsumption per medicine (green, red,
 * yellow) from its modifiers and passes every tick to all three in that order. Each single
 * consumer acts only on ticks where IsNthRound(120) holds, then rolls its own Chance. On success
 * it consumes one unit of its medicine and satisfies the agent's spiritual need by 1.
 */
using RALVALOR.Core.Balancings.Agents.MedicineConsumption;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util.Randomness;

namespace RALVALOR.Core.Models.Agents.Medicine
{
    public class AgentMedicineAutoConsumption : ITickable
    {
        private readonly AgentSingleMedicineConsumption _green;
        private readonly AgentSingleMedicineConsumption _red;
        private readonly AgentSingleMedicineConsumption _yellow;

        public AgentMedicineAutoConsumption(AgentMedicineModifiers modifiers, Agent agent)
        {
            _green = new AgentSingleMedicineConsumption(modifiers.GreenAutoProduction, ResourceType.GreenMedicine, agent);
            _red = new AgentSingleMedicineConsumption(modifiers.RedAutoProduction, ResourceType.RedMedicine, agent);
            _yellow = new AgentSingleMedicineConsumption(modifiers.YellowAutoProduction, ResourceType.YellowMedicine, agent);
        }
        
        public void Tick(Tick tick)
        {
            _green.Tick(tick);
            _red.Tick(tick);
            _yellow.Tick(tick);
        }
    }
    
    public class AgentSingleMedicineConsumption : ITickable
    {
        private readonly AgentMedicineAutoProductionModifiers _modifiers;
        private readonly ResourceType _medicineType;
        private readonly Agent _agent;

        public AgentSingleMedicineConsumption(AgentMedicineAutoProductionModifiers modifiers, ResourceType medicineType,
            Agent agent)
        {
            _modifiers = modifiers;
            _medicineType = medicineType;
            _agent = agent;
        }

        public void Tick(Tick tick)
        {
            if (!tick.IsNthRound(120))
            {
                return;
            }
            
            // The three rolls are independent of each other, so a single qualifying tick can
            // consume up to three medicines and add up to 3 spiritual satisfaction.
            if (_modifiers.Chance.Evaluate())
            {
                _agent.ConsumeMedicine(_medicineType, 1f);
                _agent.Needs.Spiritual.Satisfy(1);
            }
        }
    }
}
