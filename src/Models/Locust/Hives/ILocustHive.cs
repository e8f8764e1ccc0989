/*
 * A locust hive occupying several positions around a center, with health, a maximum health, damage
 * and tags. Destroy takes a LocustHiveDestroyReason, the same type OnHiveDestroyed carries.
 * GetNearbyPositionsForAttacking works from the attacker's position.
 */
using System.Collections.Generic;

namespace RALVALOR.Core.Models.Locust.Hives
{
    public interface ILocustHive
    {
        event HealthChangedHandler OnHealthChanged;
        event HiveDestroyedHandler OnHiveDestroyed;
        int Id { get; }
        float Health { get; }
        float MaxHealth { get; }
        void Damage(float amount);
        void Destroy(LocustHiveDestroyReason reason);
        bool IsDestroyed { get; }
        Position Center { get; }
        IList<Position> Positions { get; }
        ITaggable Tags { get; }
        IEnumerable<Position> GetNearbyPositionsForAttacking(Position attackerPosition);
    }
}
