/*
 * Handles the tribe-infection stage of a plague and is notified when the disaster ends.
 */
using RALVALOR.Core.Models.Disasters.Definitions.Plague.Stages;

namespace RALVALOR.Core.Models.Disasters.Definitions.Plague
{
    public interface IPlagueDisasterService
    {
        void Handle(InfectTribeDisasterStageDefinition stage);

        void OnDisasterEnd();
    }
}
