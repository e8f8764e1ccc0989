/*
 * A faction's philosophical standing within one quadrant for one PhilosophyType. It holds a
 * settable sentiment and sentiment change, a read-only average opinion, member ratio and quadrant
 * weight, and a link to the underlying IFaction, and it converts itself to a DTO.
 */
using System.Dynamic;
using RALVALOR.Core.Models.Quadrants;

namespace RALVALOR.Core.Models.Factions.Philosophical
{
    public delegate void OnChangedHandler();
    
    public enum PhilosophyType
    {
        Protection,
        Improvement,
        Freedom,
        Control
        
    }
    public interface IPhilosophicalFaction
    {
        event OnChangedHandler OnChanged;
        PhilosophyType PhilosophyType { get; }
        float Sentiment { get; set; }
        float SentimentChange { get; set; }
        float AverageOpinion { get; }
        float MembersRatio { get; }
        float QuadrantScopedWeight { get; }
        IFaction Faction { get; }
        QuadrantId QuadrantId { get; }
        PhilosophicalFactionDto ToDto();
    }
}
