/*
 * A running disaster stage: its definition, the active time left in integer units, a float
 * progress, and an OnChanged event that passes the stage itself.
 */
using RALVALOR.Core.Models.Disasters.Definitions;

namespace RALVALOR.Core.Models.Disasters
{
    public delegate void DisasterStageModelChangedHandler(IDisasterStage stage);
    
    public interface IDisasterStage
    {
        event DisasterStageModelChangedHandler OnChanged;
        IDisasterStageDefinition Definition { get; }
        int ActiveTimeLeft { get; }
        float Progress { get; }
    }
}
