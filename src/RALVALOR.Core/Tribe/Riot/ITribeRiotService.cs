/*
 * Exposes a tribe's riot state through one getter, so callers cannot replace it.
 */
namespace RALVALOR.Core.Models.Tribe.Riot
{
    public interface ITribeRiotService
    {
        ITribeRiot Riot { get; }
    }
}
