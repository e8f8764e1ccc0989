/*
 * Holds an on/off status that starts Inactive and raises an event carrying the new status and a
 * mode whenever the status actually changes. Toggle flips it with mode Manual, and the end of a
 * flood disaster switches it off. Load restores a saved status with mode Restore. Save and Load
 * pass through the repository a DTO that holds only the status.
 */
using System;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Models.Perks.Services;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Util.UniRx;
using UniRx;
using Zenject;

namespace RALVALOR.Core.Models.StayOutOfWater;

public class StayOutOfWaterService : IStayOutOfWaterService, IInitializable, IPersistenceService
{
    private readonly IStayOutOfWaterRepository _repository;
    private readonly IDisasterService _disasterService;

    public StayOutOfWaterStatus Status { get; private set; } = StayOutOfWaterStatus.Inactive;

    [Zenject.Inject]
    public StayOutOfWaterService(
        IStayOutOfWaterRepository repository,
        IDisasterService disasterService
    )
    {
        _repository = repository;
        _disasterService = disasterService;
    }

    public event StayOutOfWaterStatusChangedHandler? OnStayOutOfWaterStatusChanged;

    public void Toggle()
    {
        if (Status == StayOutOfWaterStatus.Active)
        {
            Deactivate(StayOutOfWaterMode.Manual);
        }
        else
        {
            Activate(StayOutOfWaterMode.Manual);
        }
    }

    /// <summary>
    /// Returning early when already active means repeated activations raise no extra event.
    /// </summary>
    private void Activate(StayOutOfWaterMode mode)
    {
        if (Status == StayOutOfWaterStatus.Active)
        {
            return;
        }

        Status = StayOutOfWaterStatus.Active;
        OnStayOutOfWaterStatusChanged?.Invoke(Status, mode);
    }

    /// <summary>
    /// Returning early when already inactive means that, for example, a flood ending while inactive
    /// raises nothing.
    /// </summary>
    private void Deactivate(StayOutOfWaterMode mode)
    {
        if (Status == StayOutOfWaterStatus.Inactive)
        {
            return;
        }

        Status = StayOutOfWaterStatus.Inactive;
        OnStayOutOfWaterStatusChanged?.Invoke(Status, mode);
    }

    /// <summary>
    /// StayOutOfPerkInitializer uses this type to add or remove the matching perk.
    /// </summary>
    public PerkType PerkType => PerkType.StayOutOfWater;

    public void Save()
    {
        _repository.Save(ToDto());
    }

    public void Load()
    {
        // Raises the event even if the loaded status equals the current one. Mode Restore lets
        // listeners skip the sound and the perk change, since both mappings return false for
        // Restore.
        _repository.FindOne().IfPresent(dto =>
        {
            Status = dto.Status;
            OnStayOutOfWaterStatusChanged?.Invoke(Status, StayOutOfWaterMode.Restore);
        });
    }

    private StayOutOfWaterDto ToDto()
    {
        return new StayOutOfWaterDto(Status);
    }

    public void Initialize()
    {
        // Uses Manual mode, so listeners remove the perk when a flood ends.
        _disasterService.OnDisasterEndedAsObservable()
            .Where(disaster => disaster.DisasterType == DisasterType.Flood)
            .Subscribe(_ => Deactivate(StayOutOfWaterMode.Manual))
            .AddToScene();
    }
}
