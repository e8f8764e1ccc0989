/*
 * Wraps one event definition with its per-instance state: the ticks at which it was shown and the
 * options chosen, both kept in lists passed in by the caller and appended to here. Initialize
 * registers the triggers of a triggered definition and then validates the definition, so it should
 * run before the event is used. ConditionsFulfilled decides whether the event may be shown, using
 * the fire-once flag, the cooldown and the definition's own conditions. ShownAgain records a
 * showing, and ChooseOption records one choice for it and runs that option against the real
 * effects. State round-trips through EventDto via ToDto and Load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Messages.Events.Chains;
using RALVALOR.Core.Models.Messages.Events.Definitions;
using RALVALOR.Core.Models.Messages.Events.Definitions.Effects;
using RALVALOR.Core.Models.Messages.Types.Triggered;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.Messages.Events
{
	public class Event : IEvent, ITriggeredMessage
	{
		private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(Event));

		/// <summary>
		/// True between ShownAgain and ChooseOption; ToDto stores the context only while it is set.
		/// </summary>
		private bool _active;

		private readonly Func<int> _currentTick;
		private readonly IMessageEnvironment _environment;
		private readonly MessageTriggers _triggers;
		private readonly IEventEffects _effects;
		/// <summary>
		/// Holds one tick per showing; the last entry drives the cooldown check and
		/// TimeSinceLastTimeShown.
		/// </summary>
		private readonly IList<int> _shownTicks;

		/// <summary>
		/// Its count is compared with that of _shownTicks: equal counts mean the latest showing
		/// already has its choice.
		/// </summary>
		private readonly IList<EventOption> _selectedOptions;

		public event EventOptionChosenHandler OnOptionChosen;

		public Event(
			IEventDefinition eventDefinition,
			IList<int> shownTicks,
			IList<EventOption> selectedOptions,
			Func<int> currentTick,
			IMessageEnvironment environment,
			IMessageContext context,
			MessageTriggers triggers,
			IEventEffects effects,
			IEventChainContext eventChainContext
		)
		{
			_shownTicks = shownTicks;
			_selectedOptions = selectedOptions;
			_currentTick = currentTick;
			_environment = environment;
			Context = context;
			_triggers = triggers;
			_effects = effects;

			EventDefinition = eventDefinition;
			EventChainContext = eventChainContext;
		}

		public void Initialize()
		{
			if (EventDefinition is ITriggeredEventDefinition triggered)
			{
				// Registers the definition's trigger hooks on _triggers with this event's context;
				// this runs before Validate, so a definition that then fails validation has
				// already registered.
				triggered.TriggeredBy(_triggers, Context);
			}

			// Throws ArgumentException for a definition with no options or whose interfaces do not
			// match its type.
			Validate();
		}

		public void ShownAgain()
		{
			_active = true;
			_shownTicks.Add(_currentTick());
		}

		public bool ConditionsFulfilled
		{
			get
			{
				// Once a fire-once event has been shown, this check always fails, because entries
				// are only ever added to _shownTicks.
				if (EventDefinition.FiresOnlyOnce && _shownTicks.Count > 0) return false;

				// Cooldown counts ticks since the last showing: last shown at 100, now 120,
				// cooldown 30 gives 20 < 30, so the event is not eligible; at tick 130 the
				// difference of 30 passes.
				if (_shownTicks.Count > 0 && _currentTick() - _shownTicks.Last() < EventDefinition.Cooldown)
				{
					return false;
				}

				if (!SafeConditionsFulfilledCheck()) return false;

				return true;
			}
		}


		/// <summary>
		/// Checks only the definition's conditions, without the fire-once and cooldown checks of
		/// ConditionsFulfilled; an exception still counts as false.
		/// </summary>
		public bool EventConditionsFulfilled => SafeConditionsFulfilledCheck();

		public MessageTriggers Triggers
		{
			get
			{
				if (EventDefinition.Type != EventType.Triggered)
				{
					throw new InvalidOperationException(
						$"{nameof(Triggers)} can only be access on events of type {EventType.Triggered}"
					);
				}

				return _triggers;
			}
		}

		public IMessageContext Context { get; }
		public IEventChainContext EventChainContext { get; set; }

		public void ChooseOption(EventOption option)
		{
			// Allows one choice per showing: shown twice with one choice recorded (2 vs 1)
			// proceeds, after which the counts match and repeat calls do nothing. An event that
			// was never shown (0 vs 0) also returns here.
			if (_shownTicks.Count == _selectedOptions.Count) return; // This means this option was already selected

			_active = false;
			_selectedOptions.Add(option);

			// Binds the option to the instance's real effects sink; an unsupported option throws
			// here, outside the exception handling of the next call.
			var optionActions = GetOptionAction(option, _effects);
			SafeHandleEventOptionAction(optionActions, option);

			// The event id is put under MDCKey.EventId only around this log call and removed
			// afterwards.
			MDC.Put(MDCKey.EventId, EventDefinition.Id);
			Logger.LogInfo($"Chose option {option}");
			MDC.Remove(MDCKey.EventId);

			// Raised after the option's action ran, even if that action threw and was only logged.
			OnOptionChosen?.Invoke();
		}

		/// <summary>
		/// Runs the option's selection code against a fresh EventEffectsCollector instead of
		/// _effects and returns what it collected, without changing the shown or selected state. If
		/// the selection code throws midway, the effects collected up to that point are returned.
		/// </summary>
		public IEnumerable<IEventEffect> GetEffects(EventOption option)
		{
			var effectsCollector = new EventEffectsCollector();

			var optionActions = GetOptionAction(option, effectsCollector);
			SafeHandleEventOptionAction(optionActions, option);

			return effectsCollector.Effects;
		}

		private bool SafeConditionsFulfilledCheck()
		{
			try
			{
				// Any exception from the definition is logged and treated as conditions not met,
				// so callers only ever get a bool.
				return EventDefinition.ConditionsFulfilled(_environment, Context, EventChainContext);
			}
			catch (Exception e)
			{
				LogExceptionForEvent(e, "Caught exception while checking event conditions");
				return false;
			}
		}

		/// <summary>
		/// Returns a deferred call instead of running it, so ChooseOption and GetEffects can each
		/// supply their own effects sink and share SafeHandleEventOptionAction.
		/// </summary>
		private Action GetOptionAction(EventOption option, IEventEffects eventEffects)
		{
			Action selectionAction;

			switch (option)
			{
				case EventOption.One:
					selectionAction = () =>
						EventDefinition.OptionOneSelect(_environment, Context, eventEffects, EventChainContext);
					break;
				case EventOption.Two:
					selectionAction = () =>
						EventDefinition.OptionTwoSelect(_environment, Context, eventEffects, EventChainContext);
					break;
				case EventOption.Three:
					selectionAction = () =>
						EventDefinition.OptionThreeSelect(_environment, Context, eventEffects, EventChainContext);
					break;
				case EventOption.Four:
					selectionAction = () =>
						EventDefinition.OptionFourSelect(_environment, Context, eventEffects, EventChainContext);
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(option), option, "Event Option is not supported");
			}

			return selectionAction;
		}

		private void SafeHandleEventOptionAction(Action optionAction, EventOption eventOption)
		{
			try
			{
				optionAction();
			}
			catch (Exception e)
			{
				LogExceptionForEvent(e, $"Caught exception while handling event option {eventOption}");
			}
		}

		public EventOptionConditionEvaluationResult EvaluateOptionCondition(EventOption option)
		{
			// The decorator wraps the environment so that IsBlue can be read from it after the
			// condition has been evaluated.
			var decoratedEnvironment = new MessageEnvironmentDecorator(_environment);

			var conditionsFulfilled = option switch
			{
				EventOption.One => EventDefinition.OptionOneConditionsMet(decoratedEnvironment, Context,
					EventChainContext),
				EventOption.Two => EventDefinition.OptionTwoConditionsMet(decoratedEnvironment, Context,
					EventChainContext),
				EventOption.Three => EventDefinition.OptionThreeConditionsMet(decoratedEnvironment, Context,
					EventChainContext),
				EventOption.Four => EventDefinition.OptionFourConditionsMet(decoratedEnvironment, Context,
					EventChainContext),
				_ => throw new ArgumentOutOfRangeException(nameof(option), option, "Event Option is not supported"),
			};

			EventOptionConditionEvaluationResult evaluationResult;

			// There are four outcomes: met and blue gives Blue, met otherwise gives Normal, not
			// met and blue gives Hidden, and not met otherwise gives GrayedOut. Exceptions from
			// the condition are not caught here.
			if (conditionsFulfilled)
			{
				evaluationResult = decoratedEnvironment.IsBlue
					? EventOptionConditionEvaluationResult.Blue
					: EventOptionConditionEvaluationResult.Normal;
			}
			else
			{
				evaluationResult = decoratedEnvironment.IsBlue
					? EventOptionConditionEvaluationResult.Hidden
					: EventOptionConditionEvaluationResult.GrayedOut;
			}

			return evaluationResult;
		}

		/// <summary>
		/// True only when the background and the window size both support an agent stage and the
		/// context has agents.
		/// </summary>
		public bool HasAgentsStage =>
			EventDefinition.BackgroundId.SupportsAgentStage() &&
			EventDefinition.WindowSize.SupportsAgentsStage() &&
			Context.AnyAgents;

		public IEventDefinition EventDefinition { get; }
		public bool WasShown => _shownTicks.Count > 0;

		public int TimeSinceLastTimeShown
		{
			get
			{
				if (!WasShown) throw new InvalidOperationException("event was never shown before");
				// Example: last shown at tick 100 and now at tick 150 gives 50.
				return _currentTick() - _shownTicks.Last();
			}
		}

		public Optional<EventOption> LastChosenEventOption => _selectedOptions.Count > 0
			? Optional.OfEnum(_selectedOptions.Last())
			: Optional.Empty<EventOption>();

		private void Validate()
		{
			// An event needs at least one option to choose from.
			if (!EventDefinition.AvailableOptions.Any())
			{
				throw new ArgumentException($"Event {EventDefinition.Id} does not have any options to choose from");
			}

			switch (EventDefinition.Type)
			{
				// Each type must be backed by its matching definition interface, and Regular
				// accepts either weighted or scheduled. Matched cases end in break, unmatched ones
				// reach the throwing case for their type, and any other type passes.
				case EventType.Regular when EventDefinition is IWeightedEventDefinition ||
				                            EventDefinition is IScheduledEventDefinition:
				case EventType.Panic when EventDefinition is IWeightedEventDefinition:
				case EventType.Riot when EventDefinition is IWeightedEventDefinition:
				case EventType.Disaster when EventDefinition is IDisasterEventDefinition:
				case EventType.Triggered when EventDefinition is ITriggeredEventDefinition:
					break;
				case EventType.Regular:
					throw new ArgumentException(
						$"Event {EventDefinition.Id} is of type {EventDefinition.Type} and therefore must implement" +
						$" {nameof(IWeightedEventDefinition)} or {nameof(IScheduledEventDefinition)}"
					);
				case EventType.Panic:
					throw new ArgumentException(
						$"Event {EventDefinition.Id} is of type {EventDefinition.Type} and therefore must implement" +
						$" {nameof(IWeightedEventDefinition)}");
				case EventType.Riot:
					throw new ArgumentException(
						$"Event {EventDefinition.Id} is of type {EventDefinition.Type} and therefore must implement" +
						$" {nameof(IWeightedEventDefinition)}");
				case EventType.Disaster:
					throw new ArgumentException(
						$"Event {EventDefinition.Id} is of type {EventDefinition.Type} and therefore must implement" +
						$" {nameof(IDisasterEventDefinition)}");
				case EventType.Triggered:
					throw new ArgumentException(
						$"Event {EventDefinition.Id} is of type {EventDefinition.Type} and therefore must implement" +
						$" {nameof(ITriggeredEventDefinition)}");
				default:
					break;
			}
		}

		private void LogExceptionForEvent(Exception exception, string message)
		{
			MDC.Put(MDCKey.EventId, EventDefinition.Id);
			Logger.LogException(exception, message);
			MDC.Remove(MDCKey.EventId);
		}

		public void Load(EventDto dto)
		{
			// Appends to the lists given to the constructor, so entries already in them remain;
			// loading into non-empty lists duplicates ticks or choices.
			_active = dto.Active;
			foreach (EventOption selectedOption in dto.SelectedOptions)
			{
				_selectedOptions.Add(selectedOption);
			}

			foreach (int shownTick in dto.ShownTicks)
			{
				_shownTicks.Add(shownTick);
			}
		}

		/// <summary>
		/// The context is saved only for an active event, one that was shown and has no choice yet.
		/// </summary>
		public EventDto ToDto() => new EventDto(
			EventDefinition.Id, _shownTicks, _selectedOptions, _active, _active ? Context.ToDto() : null
		);
	}
}
