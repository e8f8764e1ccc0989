/*
 * Routes delivered medicine either to a spirit lodge's per-colour distribution or, when there is
 * no lodge, into the history resource storage as produced resources. The lodge is fetched through
 * the delegate on every delivery, so a lodge that appears or disappears later is picked up.
 */
using System;
using RALVALOR.Core.Models.Buildings.Types;
using RALVALOR.Core.Models.Medicine.Effects;
using RALVALOR.Core.Models.ResourceStorages;

namespace RALVALOR.Core.Models.Buildings
{
public class MedicineSplitter
{
    private readonly Func<SpiritLodge> _spiritLodgeFunc;
    private readonly IHistoryResourceStorage _historyResourceStorage;

    public MedicineSplitter(Func<SpiritLodge> spiritLodgeFunc, IHistoryResourceStorage historyResourceStorage)
    {
        _spiritLodgeFunc = spiritLodgeFunc;
        _historyResourceStorage = historyResourceStorage;
    }

    public void DeliverMedicine(ResourceType resourceType, float amount)
    {
        var spiritLodge = _spiritLodgeFunc();
        // Without a lodge, the amount is produced under its original resource type, with no type
        // check.
        if (spiritLodge == null)
        {
            _historyResourceStorage.Produce(resourceType, amount);
            return;
        }
        
        var medicineConsumptionType = ResourceToMedicineConsumptionType(resourceType);
        spiritLodge.MedicineDistributions.GetDistribution(medicineConsumptionType).Deliver(amount);
    }

    /// <summary>
    /// Only the three medicine types map to a colour. Any other type throws, and only when a lodge
    /// exists.
    /// </summary>
    private static MedicineConsumptionType ResourceToMedicineConsumptionType(ResourceType resourceType) =>
        resourceType switch
        {
            ResourceType.RedMedicine => MedicineConsumptionType.Red,
            ResourceType.YellowMedicine => MedicineConsumptionType.Yellow,
            ResourceType.GreenMedicine => MedicineConsumptionType.Green,
            _ => throw new ArgumentOutOfRangeException(nameof(resourceType), resourceType, null)
        };
}
}
