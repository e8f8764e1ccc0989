/*
 * Callback signature that hands each handler the ILocustHive the event concerns.
 */
namespace RALVALOR.Core.Models.Locust.Hives
{
    public delegate void HiveSpawnedHandler(ILocustHive hive);
}
