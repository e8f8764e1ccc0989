/*
 * The immutable outcome of an inner conflict: a draw flag plus the winning and losing faction,
 * exactly as given to the constructor.
 */
using RALVALOR.Core.Models.Factions;

namespace RALVALOR.Core.Models.InnerConflict
{
    public readonly struct InnerConflictResult
    {
        public bool IsDraw { get; }
        public IFaction Winner { get; }
        public IFaction Loser { get; }

        public InnerConflictResult(bool isDraw, IFaction winner, IFaction loser)
        {
            IsDraw = isDraw;
            Winner = winner;
            Loser = loser;
        }
    }
}
