/*
 * Exposes one read-only Run property; no setter is declared, so callers can only read the instance
 * an implementer supplies.
 */
namespace RALVALOR.Core.Models.Run
{
    public interface IRunService
    {
        Run Run { get; }
    }
}
