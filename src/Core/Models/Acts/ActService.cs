/*
 * Builds one act per ActId value at construction, indexes them by start tick and by id, and checks
 * that every act perk is marked for acts. Each Tick whose round equals a start tick makes that act
 * current and raises both change events. After loading, OnLoaded picks the latest act already
 * started without raising OnCurrentActChanged. Listeners reach these events through
 * ActServiceExtensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Buildings;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using Zenject;

namespace RALVALOR.Core.Models.Acts
{
    public class ActService : IActService, Time.ITickable, IPersistenceObserver
    {
        public IDictionary<int, IAct> ActBalancingsGroupedByTick { get; }

        private readonly ITickService _tickService;
        private readonly IList<IAct> _acts;
        private readonly IDictionary<ActId, int> _actTicksGroupedByAct;

        [Inject]
        public ActService(Balancing balancing, ITickService tickService)
        {
            _tickService = tickService;
            _acts = Enums
                .GetValues<ActId>()
                .Select(id =>
                {
                    // The RequiresAct > ActId.One test means the first act never lists unlocked
                    // buildings, even if some building requires it.
                    var unlockableBuildings = balancing
                        .BuildingsToPlace
                        .Where(b => b.RequiresAct > ActId.One && b.RequiresAct == id)
                        .Select(b => b.Type)
                        .ToList();

                    var actBalancing = id.GetBalancing(balancing.Acts);
                    return (IAct)new Act(id, actBalancing, unlockableBuildings);
                })
                .ToList();
            // If two acts share a start tick, only the first in enum order is kept, so the other
            // can never become current through Tick.
            ActBalancingsGroupedByTick = _acts.GroupBy(act => act.Definition.StartsAtTick)
                .ToDictionary(evt => evt.Key, evt => evt.First());

            _actTicksGroupedByAct = _acts.GroupBy(act => act.Id)
                .ToDictionary(evt => evt.Key, evt => evt.First().Definition.StartsAtTick);

            // A misconfigured act perk throws here, so the service cannot be created with it.
            ValidateActPerks();
        }

        public event CurrentActChangedHandler? OnCurrentActChanged;
        public event ActChangedHandler? OnActChanged;
        public IAct? CurrentAct { get; private set; }

        public int GetStartAtTick(ActId actId)
        {
            // Every enum value has an entry, so only an id outside the enum throws
            // KeyNotFoundException.
            return _actTicksGroupedByAct[actId];
        }

        public void Tick(Tick tick)
        {
            // Only a round exactly equal to a start tick switches acts; on any other round Tick
            // does nothing.
            if (ActBalancingsGroupedByTick.TryGetValue(tick.Round, out var actBalancing))
            {
                var previousAct = CurrentAct;
                CurrentAct = actBalancing;
                OnCurrentActChanged?.Invoke(new ActChange(actBalancing, previousAct));
                OnActChanged?.Invoke(actBalancing);
            }
        }

        public void OnLoaded()
        {
            // LINQ Reverse yields a reversed sequence without changing _acts. The loop assumes
            // start ticks grow in enum order: with starts 0, 10 and 20 and a saved round of 15,
            // the act starting at 10 is the first match.
            foreach (var act in _acts.Reverse())
            {
                if (act.Definition.StartsAtTick <= _tickService.Tick.Round)
                {
                    CurrentAct = act;
                    OnActChanged?.Invoke(act);
                    break;
                }
            }
        }

        private void ValidateActPerks()
        {
            // Having an Act perk that is not marked with IsForAct will cause an error when removing the act, so this has to be validated.
            var invalid = _acts
                .Select(act => act.Definition)
                .SelectMany(definition => definition.Perks)
                .Where(actPerk => !actPerk.IsForAct())
                .ToHashSet();

            if (invalid.Count == 0)
            {
                return;
            }

            // The hash set names each offending perk once, even if several acts grant it.
            throw new Exception($"Perks {string.Join(", ", invalid)} are configured as act perks, but are not marked as such. An entry should be added to PerkTypeExtensions#IsForAct");
        }
    }
}
