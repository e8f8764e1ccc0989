/*
 * Agent occupations. Neutral comes first and is the zero default.
 */
namespace RALVALOR.Core.Models.Agents
{
  public enum AgentOccupation
  {
    Neutral,
    LumberCampWorker,
    StonePitWorker,
    CropFarmer
  }
}
