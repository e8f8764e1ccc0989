/*
 * Handler signature carrying the consumed amount in the current period as a float.
 */
namespace RALVALOR.Core.Models.Medicine.Distribution
{
    public delegate void ConsumedAmountInCurrentPeriodChangedHandler(float amount);
}
