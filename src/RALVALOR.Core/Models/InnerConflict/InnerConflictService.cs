/*
 * Owns one runtime conflict per enabled definition and drives them. The constructor builds each
 * conflict from its definition, the two participant factions, balancing values, a cohesion getter
 * and one shared environment. Tick advances the conflicts in list order and tags the log context
 * with each conflict's type. Score, status and faction queries find conflicts by type. Save
 * rewrites the repository from the current state. Load pushes stored state into conflicts that
 * already exist, so stored entries with no matching enabled definition are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.Cohesion;
using RALVALOR.Core.Models.Factions;
using RALVALOR.Core.Models.InnerConflict.Definitions;
using RALVALOR.Core.Models.SpiritualUpgrades;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;
using Zenject;

namespace RALVALOR.Core.Models.InnerConflict
{
    public class InnerConflictService : IInnerConflictService, Time.ITickable, IPersistenceService
    {
        private readonly IInnerConflictRepository _repository;

        public IEnumerable<IInnerConflict> InnerConflicts => _innerConflicts;

        private readonly IList<InnerConflict> _innerConflicts = new List<InnerConflict>();
        
        [Inject]
        public InnerConflictService(
            IConflictDefinitions definitions,
            Modifiers modifiers,
            IFactionService factionService,
            Balancing balancing,
            ICohesionService cohesionService,
            IInnerConflictRepository repository,
            ISpiritualUpgradesService spiritualUpgradesService)
        {
            var environment = CreateEnvironment(spiritualUpgradesService, factionService);
            _repository = repository;
            definitions.Definitions.ForEach(definition =>
            {
                var participants =
                    new InnerConflictParticipants(
                        factionService.GetFaction(definition.FirstFaction),
                        factionService.GetFaction(definition.SecondFaction));
                var innerConflict = new InnerConflict(definition, modifiers, participants, balancing.InnerConflict,
                    () => cohesionService.Cohesion, environment);
                _innerConflicts.Add(innerConflict);
            });
        }

        public void Tick(Tick tick)
        {
            _innerConflicts.ForEach(conflict =>
            {
                // The conflict type is put in the log context just around this conflict's Tick.
                // Messages logged inside it carry that type, and the next conflict gets its own.
                MDC.Put(MDCKey.InnerConflict, conflict.Definition.Type);
                conflict.Tick(tick);
                MDC.Remove(MDCKey.InnerConflict);
            });
        }

        public void AddScore(InnerConflictType conflictType, FactionType factionType, int score)
        {
            // An unknown or disabled conflict type is silently ignored here, whereas GetStatus
            // throws for it.
            var conflict = _innerConflicts.FirstOrDefault(conflict => conflict.Definition.Type == conflictType);
            conflict?.AddScore(factionType, score);
        }

        public InnerConflictStatus GetStatus(InnerConflictType conflictType)
        {
            var conflict = _innerConflicts.FirstOrDefault(conflict => conflict.Definition.Type == conflictType);
            if (conflict == null) throw new Exception($"There is no inner conflict with type {conflictType}");
            return conflict.Status;
        }

        public bool IsFactionInAnyConflictOfStatus(FactionType factionType, InnerConflictStatus status)
        {
            // True when the faction is on either side of at least one conflict in the given
            // status. False when no conflict has that status.
            return _innerConflicts.Where(conflict => conflict.Status == status)
                .Any(conflict => conflict.Participants.First.Type == factionType || conflict.Participants.Second.Type == factionType);
        }


        public void Save()
        {
            // Clearing first makes the repository hold exactly one DTO per current conflict, so
            // entries from an earlier save that no longer match are dropped.
            _repository.RemoveAll();
            _innerConflicts.ForEach(innerConflict => _repository.Save(innerConflict.ToDto()));
        }

        public void Load()
        {
            _repository.FindAll().ForEach(dto =>
            {
                var innerConflict =
                    _innerConflicts.FirstOrDefault(conflict => conflict.Definition.Type == dto.Id);
                // The DTO id is the conflict type, so each stored entry restores only the conflict
                // built for that type.
                innerConflict?.Initialize(dto.Status, dto.Step, dto.Progress, dto.Score, dto.TriggeredEvents);
            });
        }

        private InnerConflictEnvironment CreateEnvironment(ISpiritualUpgradesService spiritualUpgradesService, IFactionService factionService)
        {
            return new InnerConflictEnvironment(spiritualUpgradesService, factionService);
        }
    }
}
