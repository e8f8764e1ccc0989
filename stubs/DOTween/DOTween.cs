// Stand-in for DOTween (DG.Tweening, a tweening plug-in, not served): only the log setting the game keeps.
namespace DG.Tweening
{
    public enum LogBehaviour
    {
        Default,
        Verbose,
        ErrorsOnly
    }
}
