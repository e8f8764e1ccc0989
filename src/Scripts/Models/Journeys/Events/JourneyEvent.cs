/*
 * Tracks one journey event from its definition through the player's choice. Until an option is
 * chosen, both chosen indices hold -1. ChooseOption records the option's index, lets that option
 * pick an outcome and produce effect results, then raises OnChanged. Continue, Return,
 * KeepOnReturning and AcknowledgeAllDied each set the continue-or-return status and raise
 * OnChanged. ToDto flattens the state into agent ids, indices, option DTOs and effect-result DTOs,
 * the same kinds of values the constructor's optional arguments take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RALVALOR.Core.Models.Agents;
using RALVALOR.Core.Models.Backgrounds;
using RALVALOR.Core.Models.Journeys.Events.Options;
using RALVALOR.Core.Models.Journeys.Events.Options.Costs;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes;
using RALVALOR.Core.Models.Journeys.Events.Options.Outcomes.Effects;
using UnityEngine;


namespace RALVALOR.Core.Models.Journeys.Events {
	
	public class JourneyEvent : IJourneyEvent {

		private readonly IJourneyEventDefinition _definition;
		private readonly IList<Agent> _explorers;
		/// <summary>
		/// A value of -1 means no option has been chosen yet; WasChosen and ChosenOption test for
		/// it.
		/// </summary>
		private int _chosenOptionIndex;
		private int _chosenOptionOutcomeIndex;



        public JourneyEvent(
		    IJourneyEventDefinition definition,
		    IList<IJourneyEventOption> options,
		    IList<Agent> explorers,
            IList<Agent> randomExplorers,
            int chosenOptionIndex = -1,
		    int chosenOptionOutcomeIndex = -1,
            IList<IJourneyEventEffectResult> chosenOptionOutcomeEffectResults = null,
		    JourneyEventContinueOrReturnStatus continueOrReturnStatus = JourneyEventContinueOrReturnStatus.None) {
            Options = options;
			_definition = definition;
			_explorers = explorers;
			RandomExplorers = randomExplorers;
			_chosenOptionIndex = chosenOptionIndex;
		    _chosenOptionOutcomeIndex = chosenOptionOutcomeIndex;
            ChosenOptionOutcomeEffectResults = chosenOptionOutcomeEffectResults;
		    ContinueOrReturnStatus = continueOrReturnStatus;
		    // The context is built only from the random explorers, not from the full explorer
		    // list.
		    Context = new JourneyEventContext(randomExplorers);
        }
		
		public event JourneyEventChangedHandler OnChanged;

		public JourneyEventId Id => _definition.Id;
		
		public BackgroundId Background => _definition.Background;
		
		public IList<IJourneyEventOption> Options { get; }

		public bool WasChosen => _chosenOptionIndex != -1;

        public IList<IJourneyEventEffectResult> ChosenOptionOutcomeEffectResults { get; private set; }

		public IJourneyEventOption ChosenOption {
			get {
				if (!WasChosen) {
					throw new InvalidOperationException("Option was not chosen yet");
				}
				return Options[_chosenOptionIndex];
			}
		}

        /// <summary>
        /// Goes through ChosenOption, so it throws InvalidOperationException while nothing is
        /// chosen.
        /// </summary>
        public IJourneyEventOutcome Outcome => ChosenOption.Outcomes[_chosenOptionOutcomeIndex];
        
        public JourneyEventContext Context { get; }

        public void ChooseOption(IJourneyEventOption option) {
			if (WasChosen) {
				throw new InvalidOperationException("Option was already chosen");
			}
			// The index must be stored before ChosenOption is read on the next line, because that
			// getter throws while it is -1. It is then used to index Options, so an option's Index
			// has to match its position in that list.
			_chosenOptionIndex = option.Index;
		    // The option receives this event and returns the outcome index it picked together with
		    // the effect results.
		    var (outcomeIndex, results) = ChosenOption.Choose(this);
		    _chosenOptionOutcomeIndex = outcomeIndex;
		    ChosenOptionOutcomeEffectResults = results;
			OnChanged?.Invoke();
		}

        public void Continue() {
            ContinueOrReturnStatus = JourneyEventContinueOrReturnStatus.Continue;
			OnChanged?.Invoke();
        }

        public void Return() {
            ContinueOrReturnStatus = JourneyEventContinueOrReturnStatus.Return;
			OnChanged?.Invoke();
        }
		
        public void KeepOnReturning() {
            ContinueOrReturnStatus = JourneyEventContinueOrReturnStatus.KeepOnReturning;
			OnChanged?.Invoke();
        }

        public void AcknowledgeAllDied() {
	        ContinueOrReturnStatus = JourneyEventContinueOrReturnStatus.AllDied;
	        OnChanged?.Invoke();
        }
		
        public JourneyEventContinueOrReturnStatus ContinueOrReturnStatus { get; private set; }

        public JourneyStatsChanges StatsChanges { get; set; }
        
        public IList<Agent> RandomExplorers { get; }

		/// <summary>
		/// Effect results stay null until an option is chosen unless the constructor was given
		/// some, so an empty sequence is used in their place.
		/// </summary>
		public JourneyEventDto ToDto() => new JourneyEventDto(_definition.Id,
			_explorers.Select(agent => agent.Id),
            RandomExplorers.Select(agent => agent.Id),
			_chosenOptionIndex,
			_chosenOptionOutcomeIndex,
			this.Options.Select(o => o.ToDto()),
            (ChosenOptionOutcomeEffectResults ?? Enumerable.Empty<IJourneyEventEffectResult>()).Select(result => result.ToDto()),
			ContinueOrReturnStatus,
            StatsChanges.ToDto());
		
	}

}
