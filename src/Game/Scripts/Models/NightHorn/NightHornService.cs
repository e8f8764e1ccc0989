/*
 * Holds the night horn's on/off status, starting Inactive, and persists it through a repository.
 * It raises a status-changed event carrying the mode that caused each transition. Load applies the
 * stored status and raises the event in Restore mode, so listeners can resync without treating it
 * as a player action.
 */
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Persistence;
using UnityEngine;

namespace RALVALOR.Core.Models.NightHorn
{
	public class NightHornService : INightHornService, IPersistenceService
	{
		private readonly INightHornRepository _repository;
		
		public NightHornStatus Status { get; private set; } = NightHornStatus.Inactive;

		public event NightHornStatusChangedHandler OnNightHornStatusChanged;

		public NightHornService(INightHornRepository repository)
		{
			_repository = repository;
		}

		public void Toggle(NightHornMode mode)
		{
			if (Status == NightHornStatus.Active)
				Deactivate(mode);
			else
				Activate(mode);
		}

		public void Activate(NightHornMode mode)
		{
			// If the horn is already active, it returns without raising the event, so listeners
			// only see actual transitions; Deactivate mirrors this.
			if (Status == NightHornStatus.Active)
				return;

			Status = NightHornStatus.Active;
			OnNightHornStatusChanged?.Invoke(Status, mode);
		}

		public void Deactivate(NightHornMode mode)
		{
			if (Status == NightHornStatus.Inactive)
				return;

			Status = NightHornStatus.Inactive;
			OnNightHornStatusChanged?.Invoke(Status, mode);
		}

		public KeyCode Hotkey => KeyCode.N;

		public PerkType PerkType => PerkType.NightHorn;

		public void Save()
			=> _repository.Save(ToDto());

		/// <summary>
		/// With no stored DTO, the status keeps its Inactive default and no event fires.
		/// </summary>
		public void Load()
			=> _repository.FindOne().IfPresent(dto =>
			{
				Status = dto.Status;
				OnNightHornStatusChanged?.Invoke(Status, NightHornMode.Restore);
			});

		private NightHornDto ToDto()
			=> new NightHornDto(Status);
	}
}
