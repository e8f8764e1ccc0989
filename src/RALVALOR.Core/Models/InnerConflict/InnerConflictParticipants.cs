using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.InnerConflict
{
    public class InnerConflictParticipants
    {
        public IFaction First { get; }
        public IFaction Second { get; }

        public int GetScoreDirection(FactionType factionType)
        {
            // -1 means conflict score will move towards this faction (get closer to 0 or even let this faction have
            // the lead) in factions conflict progress bar, +1 otherwise
            return First.Type != factionType ? 1 : -1;
        }

        public IFaction DetermineWinner(int score) => score >= 0 ? Second : First;

        public IFaction DetermineLoser(int score) => score >= 0 ? First : Second;

        public InnerConflictParticipants(IFaction first, IFaction second)
        {
            First = first;
            Second = second;
        }
    }
}
