/*
 * Removed or Damage, passed along with each hive-destroyed event.
 */
namespace RALVALOR.Core.Models.Locust.Hives
{
    public enum LocustHiveDestroyReason
    {
        Removed,
        Damage
    }
}
