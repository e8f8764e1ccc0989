/*
 * Combines a workers building with ticking, a position, a position restriction and focus. It adds
 * a settable ritual, medicine distributions and medicine collection. OnCanStartChangedAsObservable
 * emits UniRx Unit values, which carry no data, so subscribers must re-read state.
 */
using System;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Buildings.Assignments;
using RALVALOR.Core.Models.Medicine.Distribution;
using RALVALOR.Core.Environments;
using RALVALOR.Core.Models.Medicine.Collection;
using RALVALOR.Core.Time;
using UniRx;

namespace RALVALOR.Core.Models.Rituals
{
    public interface IRitualBuilding : IWorkersBuilding, ITickable, IPositionable, IPositionRestriction, IFocusable
    {
        IRitual Ritual { get; set; }
        
        IMedicineDistributions MedicineDistributions { get; set; }
        
        IMedicineCollection MedicineCollection { get; set; }
        
        IObservable<Unit> OnCanStartChangedAsObservable();
    }
}
