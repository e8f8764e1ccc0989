/*
 * Per-hive destroyed handler carrying the hive and the reason.
 */
namespace RALVALOR.Core.Models.Locust.Hives
{
    public delegate void HiveDestroyedHandler(ILocustHive hive, LocustHiveDestroyReason reason);
}
