/*
 * Tracks whether the run is ongoing or over and how it ended: won, lost or gave up. EndRun ends
 * the run, CheckWinCondition takes a tick, and only GameStatus changes raise an event.
 */
using RALVALOR.Core.Time;

namespace RALVALOR.Core.Models.Game
{
    public enum GameStatus
    {
        Ongoing, Over
    }
    
    public enum SuccessStatus
    {
        Won, Lost, GaveUp
    }
    
    public delegate void GameStatusChangedHandler(GameStatus gameStatus);
    
    public interface IGameService
    {
        event GameStatusChangedHandler OnStatusChanged;

        GameStatus GameStatus { get; }
        
        SuccessStatus SuccessStatus { get; }
        
        void EndRun();

        void CheckWinCondition(Tick tick);
    }
}
