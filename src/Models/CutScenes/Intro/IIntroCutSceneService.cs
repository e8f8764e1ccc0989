/*
 * Plays the intro cut scene as an awaitable UniTask, allows it to be skipped, and announces when
 * it has played.
 */
using Cysharp.Threading.Tasks;

namespace RALVALOR.Core.Models.CutScenes.Intro
{
    public delegate void IntroCutScenePlayedHandler();
    
    public interface IIntroCutSceneService
    {
        event IntroCutScenePlayedHandler OnIntroCutScenePlayed;
        UniTask Play();
        void Skip();
    }
}
