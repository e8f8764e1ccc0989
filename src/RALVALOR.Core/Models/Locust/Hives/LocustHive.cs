/*
 * Models one locust hive: a fixed three-tile footprint around a center, a health value that raises
 * a change event only on real changes, and destruction that marks the hive and raises a destroyed
 * event with a reason. Damage lowers Health through the same setter, logs the hit, and calls
 * Destroy once health reaches zero or below. FromDto rebuilds a hive from saved values, and the
 * static position helpers let callers compute the footprint without an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Util.Logging;
using UnityEngine;
using Logger = RALVALOR.Core.Util.Logging.Logger;

namespace RALVALOR.Core.Models.Locust.Hives
{
    public class LocustHive : ILocustHive
    {
        public const int OccupyingTileCount = 3;

        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(LocustHive));

        private float _health;

        public LocustHive(float maxHealth, float health, int id, Position center)
        {
            MaxHealth = maxHealth;
            Health = health;
            Id = id;
            Center = center;
            // The check below keeps the position iterator and OccupyingTileCount in step;
            // GetOccupyingPositionsNonAlloc relies on the same count for its array.
            Positions = GetOccupyingPositionsAt(Center).ToList();

            if (Positions.Count != OccupyingTileCount)
            {
                throw new ArgumentException(
                    $"Expected {OccupyingTileCount} positions, but got {Positions.Count}. If the amount of positions changes, please update the {nameof(OccupyingTileCount)} constant.");
            }
        }

        public float MaxHealth { get; }
        public int Id { get; }
        public Position Center { get; }
        public IList<Position> Positions { get; }
        public bool IsDestroyed { get; private set; }

        public ITaggable Tags { get; } = new Taggable();

        public float Health
        {
            get => _health;
            private set
            {
                float previousHealth = _health;

                // Changes of 0.001 or less are dropped entirely, neither stored nor announced;
                // e.g. at 10 health, Damage(0.0005) leaves Health at 10.
                if (Mathf.Abs(previousHealth - value) > 0.001f)
                {
                    _health = value;
                    OnHealthChanged?.Invoke((previousHealth, _health));
                }
            }
        }

        public event HealthChangedHandler OnHealthChanged;
        public event HiveDestroyedHandler OnHiveDestroyed;

        public static LocustHive FromDto(LocustHiveDto dto) =>
            new(dto.MaxHealth, dto.Health, dto.Id, dto.Position);

        private static IEnumerable<Position> GetOccupyingPositionsAt(Position center)
        {
            yield return center;
            yield return center.UpLeft;
            yield return center.UpRight;
        }

        /// <summary>
        /// Writes the same three positions, in the same order as GetOccupyingPositionsAt, into a
        /// caller-owned array, which needs a length of at least OccupyingTileCount.
        /// </summary>
        public static void GetOccupyingPositionsNonAlloc(Position center, Position[] positions)
        {
            positions[0] = center;
            positions[1] = center.UpLeft;
            positions[2] = center.UpRight;
        }

        public void Damage(float amount)
        {
            Health -= amount;

            LogForHive($"Took {amount} damage with {Health} remaining.");

            // Overkill counts too: at 5 health, Damage(8) leaves -3 and destroys the hive.
            if (Health <= 0)
            {
                Destroy(LocustHiveDestroyReason.Damage);
            }
        }

        public void Destroy(LocustHiveDestroyReason reason)
        {
            LogForHive("Destroyed.");
            // Health goes to 0 before the flag and event, so health listeners see the drop to zero
            // before OnHiveDestroyed fires.
            Health = 0;
            IsDestroyed = true;
            OnHiveDestroyed?.Invoke(this, reason);
        }

        public IEnumerable<Position> GetNearbyPositionsForAttacking(Position attackerPosition) =>
            GetNearbyPositionFromIndex(Positions.IndexOf(attackerPosition), attackerPosition);

        private static IEnumerable<Position> GetNearbyPositionFromIndex(int index, Position position)
        {
            // The index follows the footprint order center, UpLeft, UpRight: the center offers
            // both sides, each upper tile only its outer side.
            switch (index)
            {
                // Lower left
                case 0:
                    yield return position.Left;
                    yield return position.Right;
                    break;
                // UpLeft
                case 1:
                    yield return position.Left;
                    break;
                // UpRight
                case 2:
                    yield return position.Right;
                    break;
            }
        }

        private void LogForHive(string message)
        {
            // Center and Id are in the logging context only for this one message and are removed
            // afterwards.
            MDC.Put(MDCKey.Position, Center);
            MDC.Put(MDCKey.Id, Id);
            Logger.LogInfo(message);
            MDC.Remove(MDCKey.Position);
            MDC.Remove(MDCKey.Id);
        }
    }
}
