/*
 * Creates one Tier per configured definition during Initialize, after checking that every TierId
 * enum value has exactly one definition. Each tier starts locked and is wired to the stream of
 * tier unlocks and to changes of the center resource account through InitializeDependencies. Save
 * replaces all stored DTOs with one per tier, and Load unlocks the tiers whose stored DTO is
 * marked unlocked. Load and FindById search the tiers built by Initialize, so Initialize must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Balancings;
using RALVALOR.Core.Models.ResourceStorages;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.Tiers;

public class TierService : ITierService, IInitializable
{
    private readonly IList<ITierDefinition> _tierDefinitions;
    private readonly ITierRepository _repository;
    private readonly IResourceAccountService _resourceAccountService;
    private readonly Modifiers _modifiers;
    private readonly IList<Tier> _tiers = new List<Tier>();

    public TierService(
        IList<ITierDefinition> tierDefinitions,
        ITierRepository repository,
        IResourceAccountService resourceAccountService,
        Modifiers modifiers
    )
    {
        _tierDefinitions = tierDefinitions;
        _repository = repository;
        _resourceAccountService = resourceAccountService;
        _modifiers = modifiers;
    }

    /// <summary>
    /// A new set is built on every access, so changing it has no effect on the tiers.
    /// </summary>
    public ISet<TierId> UnlockedTierIds => new HashSet<TierId>(_tiers.Where(t => t.IsUnlocked).Select(t => t.Id));
    public IList<ITier> Tiers => _tiers.Cast<ITier>().ToList();

    public ITier FindById(TierId tierId)
    {
        // First throws when no tier has the id. After Initialize, every enum value has a tier.
        return _tiers.First(t => t.Id == tierId);
    }

    public void Initialize()
    {
        // Counts definitions per tier id; for example, definitions for A, A and B give {A: 2, B:
        // 1}, and A then fails the check below.
        var tierDefinitionIdToCountMap = _tierDefinitions.GroupBy(d => d.Tier).ToDictionary(grouping => grouping.Key, grouping => grouping.Count());

        foreach (var tierId in Enums.GetValues<TierId>())
        {
            if (!tierDefinitionIdToCountMap.ContainsKey(tierId))
            {
                throw new ArgumentException($"{tierId} is not defined");
            }

            if (tierDefinitionIdToCountMap[tierId] > 1)
            {
                throw new ArgumentException($"Tiers can only be configured once, but {tierId} is defined {tierDefinitionIdToCountMap[tierId]} times");
            }
        }

        foreach (var tierDefinition in _tierDefinitions)
        {
            // Every tier is created locked, and Load unlocks the saved ones afterwards.
            var tier = new Tier(tierDefinition, false, _modifiers);
            _tiers.Add(tier);
        }

        var onTierUnlockedEvents = this.OnTierUnlockedAsObservable();
        var onScoreChangedEvents = _resourceAccountService.Center.OnChangedAsObservable();

        foreach (var tier in _tiers)
        {
            tier.InitializeDependencies(onTierUnlockedEvents, onScoreChangedEvents).AddToScene();
        }
    }

    public void Save()
    {
        // Clearing first means no DTO from an earlier save outlives the current tier list.
        _repository.RemoveAll();

        _tiers.Select(tier => tier.ToDto()).ForEach(dto => _repository.Save(dto));
    }

    public void Load()
    {
        foreach (var dto in _repository.FindAll())
        {
            // Locked DTOs are skipped, so Load only unlocks and never relocks a tier.
            if (!dto.IsUnlocked)
            {
                continue;
            }

            var tier = _tiers.FirstOrDefault(t => t.Id == dto.Id);

            // A stored id with no matching tier is skipped without error.
            tier?.Unlock();
        }
    }
}
