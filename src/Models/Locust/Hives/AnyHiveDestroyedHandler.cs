/*
 * Service-level destroyed handler; same parameters as the per-hive HiveDestroyedHandler.
 */
namespace RALVALOR.Core.Models.Locust.Hives
{
    public delegate void AnyHiveDestroyedHandler(ILocustHive hive, LocustHiveDestroyReason reason);
}
