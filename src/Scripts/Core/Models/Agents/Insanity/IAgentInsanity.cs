/*
 * Contract for an agent's insanity: a flag, a trigger and an event.
 */
namespace RALVALOR.Core.Models.Agents.Insanity
{
  public delegate void MadeInsaneHandler();

  public interface IAgentInsanity
  {
    event MadeInsaneHandler OnMadeInsane;
    bool IsInsane { get; }
    void MakeInsane();
  }
}
