/*
 * Holds the agents picked as random explorers for a journey event; RandomExplorer reads index 0,
 * so the list must not be empty.
 */
using System.Collections.Generic;
using RALVALOR.Core.Models.Agents;


namespace RALVALOR.Core.Models.Journeys.Events {

    public class JourneyEventContext {
	    public JourneyEventContext(IList<Agent> randomExplorers) {
            RandomExplorers = randomExplorers;
	    }

	    public Agent RandomExplorer => RandomExplorers[0];

        public IList<Agent> RandomExplorers { get; }
    }

}
