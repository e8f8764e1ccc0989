/*
 * Estimates how often each regular event category and type comes up by driving
 * RegularEventCalculator many times offline and logging the averaged counts as rich text.
 * StartSimulation runs SimulationIterations passes of Simulate, and each pass feeds the calculator
 * callbacks that read the shared step counter to pick the act and decide on disasters.
 * CreateOutputs then sums every pass and scales the totals back to the requested event count. The
 * stopwatch runs across the whole call, so its elapsed time is read in CreateOutputs before
 * StartSimulation stops and resets it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using RALVALOR.Core.Balancings.Messages.Events;
using RALVALOR.Core.Models.Acts;
using RALVALOR.Core.Util;
using RALVALOR.Core.Util.Logging;

namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public class RegularEventCalculatorSimulator {
        private static readonly Logger Logger = LoggerFactory.GetLogger(typeof(RegularEventCalculatorSimulator));
        
        /// <summary>
        /// Each pass is averaged with the others, so more passes smooth random noise at the cost of
        /// run time.
        /// </summary>
        private const int SimulationIterations = 100;
        /// <summary>
        /// Each pass simulates ten times the requested events, and CreateOutputs divides by ten
        /// again, so the averages are given per requested batch.
        /// </summary>
        private const int InternalEventsToSimulateMultiplier = 10;

        private readonly EventProbabilityBalancing _balancing;
        /// <summary>
        /// The order of this list sets the order in which simulated steps move through the acts.
        /// </summary>
        private readonly IList<ActId> _allActs = Enums.GetValues<ActId>().ToList();
        private readonly Stopwatch _stopwatch = new Stopwatch();
        /// <summary>
        /// Set by Simulate before the calculator is built; the per-act step count and the reported
        /// event count both derive from it.
        /// </summary>
        private int _eventsToSimulate;
        private int _currentEventStep;
        private float _disasterFraction;

        public RegularEventCalculatorSimulator(EventProbabilityBalancing balancing) {
            _balancing = balancing;
        }

        /// <summary>
        /// Reset after each run, so a later call measures only its own time.
        /// </summary>
        public void StartSimulation(int eventsToSimulate, float disasterFraction) {
            _stopwatch.Start();

            _disasterFraction = disasterFraction;
            var simulationResults = new List<IDictionary<RegularEventCategory, IDictionary<RegularEventType, int>>>();
            for (int i = 0; i < SimulationIterations; i++) {
                IDictionary<RegularEventCategory, IDictionary<RegularEventType, int>> iterationResult = Simulate(eventsToSimulate);
                simulationResults.Add(iterationResult);
            }

            string results = CreateOutputs(simulationResults);
            Logger.LogDebug(results);

            _stopwatch.Stop();
            _stopwatch.Reset();
        }

        /// <summary>
        /// Integer division: 500 steps over 3 acts gives 166 per act, and the 2 steps left over
        /// fall past the last block.
        /// </summary>
        private int EventsToSimulatePerAct => _eventsToSimulate / _allActs.Count;

        private ActId GetCurrentActForSimulation() {
            // The Min clamp assigns those leftover steps to the last act; with 500 steps and 5
            // acts, step 230 maps to index 2.
            int index = System.Math.Min(_currentEventStep / EventsToSimulatePerAct, _allActs.Count - 1);
            return _allActs[index];
        }

        private bool ShouldBeDisaster() {
            // Position within the current act's block, from 0 up to just under 1; with 100 steps
            // per act, step 230 gives 0.3.
            float stepPercentage = (float)(_currentEventStep % EventsToSimulatePerAct) / EventsToSimulatePerAct;

            // With a fraction of 0.2 the threshold is 0.8, so steps 80 to 99 of each act's block
            // ask for a disaster.
            return stepPercentage >= 1f - _disasterFraction;
        }

        private IDictionary<RegularEventCategory, IDictionary<RegularEventType, int>> Simulate(int eventsToSimulate) {
            _eventsToSimulate = eventsToSimulate * InternalEventsToSimulateMultiplier;
            _currentEventStep = 0;

            // The calculator calls back into this instance, so the step counter must be set before
            // each Calculate call.
            var calculator = new RegularEventCalculator(_balancing, GetCurrentActForSimulation, ShouldBeDisaster, false);

            var result = new Dictionary<RegularEventCategory, IDictionary<RegularEventType, int>>();

            for (int i = 0; i < _eventsToSimulate; i++) {
                _currentEventStep = i;

                RegularEventCalculatorResult calculatorResult = calculator.Calculate();

                // Only combinations that actually occur get entries here; CreateOutputs fills in
                // zeros for the rest.
                if (!result.ContainsKey(calculatorResult.Category)) {
                    result[calculatorResult.Category] = new Dictionary<RegularEventType, int>();
                }

                if (!result[calculatorResult.Category].ContainsKey(calculatorResult.EventType)) {
                    result[calculatorResult.Category][calculatorResult.EventType] = 0;
                }

                result[calculatorResult.Category][calculatorResult.EventType] += 1;
            }

            return result;
        }

        private string CreateOutputs(List<IDictionary<RegularEventCategory, IDictionary<RegularEventType, int>>> simulationResults) {
            int simulations = simulationResults.Count;

            var categoryTotals = new Dictionary<RegularEventCategory, int>();
            var typeTotals = new Dictionary<RegularEventCategory, Dictionary<RegularEventType, int>>();

            // Every category and type pair is pre-filled with zero, so the log lists event types
            // even when they never came up.
            Enums.GetValues<RegularEventCategory>()
                .ForEach(category => {
                    categoryTotals[category] = 0;
                    typeTotals[category] = new Dictionary<RegularEventType, int>();

                    Enums.GetValues<RegularEventType>()
                        .ForEach(type => {
                            typeTotals[category][type] = 0;
                        });
                });

            // Aggregate results
            foreach (IDictionary<RegularEventCategory, IDictionary<RegularEventType, int>> result in simulationResults) {
                foreach (RegularEventCategory category in result.Keys) {
                    foreach (RegularEventType type in result[category].Keys) {
                        categoryTotals[category] += result[category][type];
                        typeTotals[category][type] += result[category][type];
                    }
                }
            }

            // Generate output with averages
            var sb = new StringBuilder();

            long simulationTime = _stopwatch.ElapsedMilliseconds;
            sb.AppendLine($"Simulation finished after {simulationTime}ms. Simulated {_eventsToSimulate / InternalEventsToSimulateMultiplier} events.");
            foreach (RegularEventCategory category in categoryTotals.Keys) {
                // Example: a total of 12000 over 100 passes is 120 per pass, and dividing by ten
                // gives 12 per requested batch.
                float categoryAverage = (float)categoryTotals[category] / simulations / InternalEventsToSimulateMultiplier;
                sb.AppendLine($"\n<b><size=16>{category}</size></b> (Average: {categoryAverage})");

                foreach (RegularEventType type in typeTotals[category].Keys) {
                    string color = GetTypeColor(type);

                    float typeAverage = (float)typeTotals[category][type] / simulations / InternalEventsToSimulateMultiplier;

                    sb.AppendLine($"<color={color}>{type}</color>: {typeAverage}");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Colour names feed the rich-text color tag; any type not listed is shown in black.
        /// </summary>
        private static string GetTypeColor(RegularEventType eventType) {
            return eventType switch {
                RegularEventType.Negative => "red",
                RegularEventType.Neutral => "gray",
                RegularEventType.Positive => "green",
                RegularEventType.Disaster => "purple",
                _ => "black"
            };
        }
    }
}
