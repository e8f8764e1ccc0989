/*
 * Adds a Reset extension that clears every modifications collection an IModifiable exposes.
 */
namespace RALVALOR.Core.Modifications
{
    public static class ModifiableExtensions
    {
        public static void Reset(this IModifiable modifiable)
        {
            foreach (IModifications modification in modifiable.Modifications)
            {
                modification.Clear();
            }
        }
    }
}
