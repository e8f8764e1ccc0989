/*
 * Tracks a tile's water level: WouldBeWaterLevel is the level as raised or lowered, while
 * WaterLevel reports None whenever a blocking element covers the tile's position. Change events
 * fire only when the effective level changes, whether the cause is Raise, Lower or a change in the
 * blocking elements.
 */
using System;
using RALVALOR.Core.Models.Water;
using RALVALOR.Core.Pathfinding;

namespace RALVALOR.Core.Models.Tiles.Water
{
    public class TileWater : ITileWater
    {
        private readonly Position _position;
        /// <summary>
        /// Must be set before WaterLevel is read or the change event is subscribed, because both
        /// read it.
        /// </summary>
        private IWaterBlockingElements _waterBlockingElements;
        private bool _connectedToWaterBlockingChangedEvent;
        private WaterLevel _oldWaterLevel;

        public WaterLevel WouldBeWaterLevel { get; private set; }
        public event WaterLevelChangedHandler? OnWaterLevelChanged
        {
            add
            {
                // The first subscriber also hooks the blocking elements' change event, and that
                // happens only once, so changes in blockers are only watched once someone is
                // listening.
                OnWaterLevelChangedInternal += value;
                ConnectToWaterBlockingChangedEvent();
            }
            remove
            {
                OnWaterLevelChangedInternal -= value;
            }
        }

        private event WaterLevelChangedHandler? OnWaterLevelChangedInternal;

        public WaterLevel WaterLevel => CalculateNewWaterLevel();
        public int WaterCreatedAtTick { get; private set; }

        public void Raise(int tick)
        {
            // The creation tick is recorded only when water first appears, not on later raises.
            if (WouldBeWaterLevel == WaterLevel.None)
                WaterCreatedAtTick = tick;

            WouldBeWaterLevel = WouldBeWaterLevel.GetNext();
            UpdateWaterLevel();
        }

        public void Spawn(int tick)
        {
            // Spawning is allowed only from a dry tile. It raises the level by one step and then
            // marks the water as spawned.
            if (WouldBeWaterLevel != WaterLevel.None)
                throw new InvalidOperationException("Can not spawn water when there is already some");

            Raise(tick);

            WaterHasSpawned = true;
        }

        public bool WaterHasSpawned { get; private set; }


        public void Lower()
        {
            WouldBeWaterLevel = WouldBeWaterLevel.GetPrevious();
            UpdateWaterLevel();

            // When the water drains to None, the creation tick and the spawned flag are reset to
            // their dry values.
            if (WouldBeWaterLevel == WaterLevel.None)
            {
                WaterCreatedAtTick = -1;
                WaterHasSpawned = false;
            }
        }

        public IWaterMovementCosts WaterMovementCosts { get; set; }

        public IWaterBlockingElements WaterBlockingElements
        {
            private get => _waterBlockingElements;
            set
            {
                _waterBlockingElements = value;
                // Records the effective level at the moment of assignment, so the first update
                // compares against it and does not report a change that never happened.
                _oldWaterLevel = WaterLevel;
            }
        }

        private void ConnectToWaterBlockingChangedEvent()
        {
            if (_connectedToWaterBlockingChangedEvent)
                return;

            WaterBlockingElements.OnChanged += UpdateWaterLevel;
            _connectedToWaterBlockingChangedEvent = true;
        }

        private void UpdateWaterLevel()
        {
            WaterLevel newWaterLevel = CalculateNewWaterLevel();

            // Example: when a blocker is removed from a tile whose would-be level is not None,
            // this fires with (None, that level) and stores the new level.
            if (_oldWaterLevel != newWaterLevel)
            {
                OnWaterLevelChangedInternal?.Invoke(Tuple.Create(_oldWaterLevel, newWaterLevel));
                _oldWaterLevel = newWaterLevel;
            }
        }

        private WaterLevel CalculateNewWaterLevel()
        {
            if (!WaterBlockingElements.BlocksWater(_position))
                return WouldBeWaterLevel;
            return WaterLevel.None;
        }

        public TileWater(Position position, WaterLevel wouldBeWaterLevel, int waterCreatedAtTick, bool waterHasSpawned)
        {
            _position = position;
            WouldBeWaterLevel = wouldBeWaterLevel;
            WaterCreatedAtTick = waterCreatedAtTick;
            WaterHasSpawned = waterHasSpawned;
        }
    }
}
