/*
 * Carries the outcome of one performed interaction, handed to each agent involved.
 */
namespace RALVALOR.Core.AgentBehaviour.Interactions
{
    public class AgentInteraction
    {
        public AgentInteraction(InteractionResult result)
        {
            Result = result;
        }

        public InteractionResult Result { get; }
    }
}
