/*
 * Builds the tribe's InfluenceGain, wiring it to the center resource account and to a measure of
 * how long the tribe has been free of riots and panics. The InfluenceGain property stays null
 * until Initialize runs, and this class never ticks the object itself.
 */
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Messages.Events;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Time;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.Tribe.InfluenceGain
{
    public class InfluenceGainService : IInitializable, IInfluenceGainService
    {
        private readonly IResourceAccountService _resourceAccountService;
        private readonly IEventService _eventService;
        private readonly ITickService _tickService;
        
        private readonly Balancing _balancing;
        private readonly Modifiers _modifiers;

        private InfluenceGain _influenceGain;
        
        [Inject]
        public InfluenceGainService(IResourceAccountService resourceAccountService, IEventService eventService, ITickService tickService, Balancing balancing, Modifiers modifiers)
        {
            _resourceAccountService = resourceAccountService;
            _eventService = eventService;
            _tickService = tickService;
            _balancing = balancing;
            _modifiers = modifiers;
        }

        public void Initialize()
        {
            // TimeSinceLastRiot is passed as a method group, so both event lookups run again on
            // each tick.
            _influenceGain = new InfluenceGain(_resourceAccountService.Center, _balancing.InfluenceGain, _modifiers.InfluenceGain, TimeSinceLastRiot);
        }

        /// <summary>
        /// Takes whichever unrest happened more recently. An event that was never shown falls back
        /// to the current round, so it counts from the start. With a riot 12 rounds ago, no panic
        /// and round 40, the result is Min(12, 40) = 12.
        /// </summary>
        private int TimeSinceLastRiot()
        {
            var timeSinceLastRiot = _eventService.TimeSinceLastShown(EventType.Riot) ?? _tickService.Tick.Round;
            var timeSinceLastPanic = _eventService.TimeSinceLastShown(EventType.Panic) ?? _tickService.Tick.Round;
            
            return Mathf.Min(timeSinceLastRiot, timeSinceLastPanic);
        }


        public IInfluenceGain InfluenceGain => _influenceGain;
    }
}
