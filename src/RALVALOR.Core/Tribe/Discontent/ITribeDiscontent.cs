/*
 * The tribe's tickable discontent: an overall float, the enabled needs with their count and
 * per-need values, the modifications applied, and a change event.
 */
using System.Collections.Generic;
using RALVALOR.Core.Attributes;
using RALVALOR.Core.Modifications;
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Tribe.Discontent
{
    public delegate void TribeDiscontentChangedHandler();
    
    public interface ITribeDiscontent : ITickable
    {
        float Discontent { get; }
        int EnabledNeeds { get; }
        IEnumerable<NeedType> GetEnabledNeeds();
        float GetNeedValue(NeedType needType);
        IEnumerable<Modification> Modifications { get; }
        event TribeDiscontentChangedHandler OnChanged;
    }
}
