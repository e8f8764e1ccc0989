/*
 * Declares the auto-play contract: one parameterless Tick method that returns nothing.
 */
namespace RALVALOR.Core.AutoPlay
{
    public interface IAutoPlayService
    {
        void Tick();
    }
}
