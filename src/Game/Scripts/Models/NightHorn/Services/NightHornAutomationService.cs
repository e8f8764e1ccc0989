/*
 * Switches the night horn on a daily schedule. On whole-hour ticks it activates at the start hour
 * and deactivates at the end hour, unless the current disaster is an eclipse. When automation is
 * enabled, hour edits that move the current hour into or out of the window switch the horn at once
 * in Manual mode. Setting changes raise OnChanged, and the settings persist through the
 * repository.
 */
using System;
using RALVALOR.Core.Models.Disasters;
using RALVALOR.Core.Models.Perks.Definitions;
using RALVALOR.Core.Persistence;
using RALVALOR.Core.Time;
using RALVALOR.Core.Util;
using UnityEngine;
using Zenject;

namespace RALVALOR.Core.Models.NightHorn
{
	public class NightHornAutomationService : INightHornAutomationService, IPersistenceService
	{
		private readonly INightHornService _nightHornService;
		private readonly IDisasterService _disasterService;
		private readonly INightHornAutomationRepository _repository;
		private readonly ITickService _tickService;
		private bool _enabled;
		/// <summary>
		/// The defaults give a window from 21:00 to 05:00 that wraps past midnight.
		/// </summary>
		private int _startHour = 21;
		private int _endHour = 5;

		public event NightHornAutomationChangedHandler OnChanged;

		public bool Enabled
		{
			get => _enabled;
			set
			{
				var changed = _enabled != value;
				_enabled = value;

				if (changed)
					OnChanged?.Invoke();
			}
		}

		public int StartHour
		{
			get => _startHour;
			set => ChangeHour(() =>
			{
				// This maps inputs from -24 upward into 0..23; for example, -1 becomes 23 and 25
				// becomes 1.
				var newValue = (value + 24) % 24;
				var changed = _startHour != newValue;
				_startHour = newValue;

				if (changed)
					OnChanged?.Invoke();
			});
		}

		public int EndHour
		{
			get => _endHour;
			set => ChangeHour(() =>
			{
				var newValue = (value + 24) % 24;
				var changed = _endHour != newValue;
				_endHour = newValue;

				if (changed)
					OnChanged?.Invoke();
			});
		}

		public PerkType PerkType => _nightHornService.PerkType;

		[Inject]
		public NightHornAutomationService(
			INightHornService nightHornService,
			IDisasterService disasterService,
			INightHornAutomationRepository repository,
			ITickService tickService
		)
		{
			_nightHornService = nightHornService;
			_disasterService = disasterService;
			_repository = repository;
			_tickService = tickService;
		}

		public void Tick(Tick tick)
		{
			if (tick.Minutes != 0)
				return;

			// Equal start and end hours form an empty window, so nothing is scheduled.
			if (!Enabled || StartHour == EndHour)
				return;

			var currentHour = tick.Hours;

			if (currentHour == StartHour)
				_nightHornService.Activate(NightHornMode.Auto);
			else if (currentHour == EndHour &&
			         _disasterService.CurrentDisaster
				         .Filter(d => d == DisasterType.Eclipse)
				         .IsEmpty)
				_nightHornService.Deactivate(NightHornMode.Auto);
		}

		public void Save()
			=> _repository.Save(ToDto());

		public void Load()
			=> _repository.FindOne().IfPresent(dto =>
			{
				// Enabled is assigned after the hours, so if it was false the hour setters restore
				// values without switching the horn.
				StartHour = dto.StartHour;
				EndHour = dto.EndHour;
				Enabled = dto.Enabled;
			});

		private NightHornAutomationDto ToDto()
			=> new NightHornAutomationDto(Enabled, StartHour, EndHour);

		private void ChangeHour(Action changeAction)
		{
			var withinStartAndEnd = IsWithinStartAndEnd;
			
			changeAction();

			if (!Enabled || withinStartAndEnd == IsWithinStartAndEnd)
				return;

			// Example: with a window of 21 to 5 at hour 22, setting StartHour to 23 leaves 22
			// outside the window, so the horn is deactivated.
			if (withinStartAndEnd)
				_nightHornService.Deactivate(NightHornMode.Manual);
			else
				_nightHornService.Activate(NightHornMode.Manual);
		}

		private bool IsWithinStartAndEnd
		{
			get
			{
				// A non-wrapping window includes the start hour and excludes the end hour.
				// Otherwise the window wraps midnight; for example, 21 to 5 contains 23 and 2 but
				// not 5.
				if (StartHour <= EndHour)
					return StartHour <= CurrentHour && CurrentHour < EndHour;

				return StartHour <= CurrentHour || CurrentHour < EndHour;
			}
		}

		private int CurrentHour => _tickService.Tick.Hours;
	}
}
