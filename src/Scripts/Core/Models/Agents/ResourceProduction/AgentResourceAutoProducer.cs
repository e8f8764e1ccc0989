/*
 * Callback type that receives the result of an agent's automatic resource production.
 */
namespace RALVALOR.Core.Models.Agents.ResourceProduction
{
  public delegate void ResourceAutoProducedHandler(AgentResourceAutoProductionResult result);
}
