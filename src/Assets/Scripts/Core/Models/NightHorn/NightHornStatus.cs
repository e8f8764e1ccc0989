/*
 * On or off state reported by the night horn service and its change event.
 */
namespace RALVALOR.Core.Models.NightHorn
{
    public enum NightHornStatus
    {
        Active,
        Inactive
    }
}
