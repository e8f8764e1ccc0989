/*
 * Moves the single stop-interactions snapshot between the repository and the save data, using a
 * presence flag to tell whether one was saved.
 */
using RALVALOR.Core.Persistence;

namespace RALVALOR.Core.AgentBehaviour.StopAgentInteractions
{
    public class StopInteractionsRepository : SingleRepository<StopInteractionsDto>, IStopInteractionsRepository
    {
        public override void Read(GameData data)
        {
            if (data.stopInteractionsPresent)
            {
                Save(data.stopInteractions);
            }
        }

        public override void Write(GameData data)
        {
            data.stopInteractionsPresent = true;
            // Write requires a snapshot to have been saved first, because it reads FindOne().Value
            // without checking.
            data.stopInteractions = FindOne().Value;
        }
    }
}
