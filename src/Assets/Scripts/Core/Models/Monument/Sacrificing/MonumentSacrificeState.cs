/*
 * Stages of a monument sacrifice, from none through waiting to in progress.
 */
namespace RALVALOR.Core.Models.Monument.Sacrificing
{
    public enum MonumentSacrificeState
    {
        None,
        Waiting,
        MovingSacrificeToAltar,
        InProgress,
    }
}
