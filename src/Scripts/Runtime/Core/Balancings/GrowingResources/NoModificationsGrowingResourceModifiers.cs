/*
 * A fixed IGrowingResourceModifiers that reports growth allowed and a neutral multiplier of 1. The
 * private constructor leaves the static Instance as the only object of this class.
 */
namespace RALVALOR.Core.Balancings.GrowingResources
{
    public class NoModificationsGrowingResourceModifiers : IGrowingResourceModifiers
    {
        private NoModificationsGrowingResourceModifiers()
        {
        }

        public bool NoGrowth => false;

        public float GrowthPMultiplier => 1;

        public static readonly IGrowingResourceModifiers Instance = new NoModificationsGrowingResourceModifiers();
    }
}
