/*
 * Keeps two separate rosters for a monument district: workers held as Agent objects, and builders
 * held only as ids. Each roster has register, unregister and membership checks, exposed as sets,
 * and OnBuilderRegistered passes on the id of a newly registered builder.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;

namespace RALVALOR.Core.Models.Monument.Districts.BuilderRegistration
{
    public delegate void OnBuilderRegisteredHandler(int builderId);

    public interface IDistrictAgentRegistration
    {
        event OnBuilderRegisteredHandler OnBuilderRegistered;
        ISet<Agent> Workers { get; }
        void RegisterWorker(Agent worker);
        void UnregisterWorker(Agent worker);
        bool IsRegisteredAsWorker(Agent worker);
        ISet<int> ActiveBuilderIds { get; }
        void RegisterBuilder(int builderId);
        void UnregisterBuilder(int builderId);
        bool IsRegisteredAsBuilder(int builderId);
    }
}
