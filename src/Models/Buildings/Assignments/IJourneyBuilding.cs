/*
 * Extends the secondary-workers building contract with a nullable current journey and a list of
 * concluded journeys.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Journeys;

namespace RALVALOR.Core.Models.Buildings.Assignments
{
    public interface IJourneyBuilding : ISecondaryWorkersBuilding
    {
        IJourney? Journey { get; set; }
        IList<IJourney> ConcludedJourneys { get; }
    }
}
