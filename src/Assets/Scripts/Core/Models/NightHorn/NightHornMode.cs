/*
 * Tags each horn activation, deactivation or toggle with the source of the change.
 */
namespace RALVALOR.Core.Models.NightHorn
{
    public enum NightHornMode
    {
        Manual,
        Auto,
        Restore,
        Initial
    }
}
