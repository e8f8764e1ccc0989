/*
 * Immutable pair holding the category and the type chosen by one RegularEventCalculator.Calculate
 * call.
 */
namespace RALVALOR.Core.Models.Messages.Events.Types.Regular {
    public readonly struct RegularEventCalculatorResult {
        public RegularEventCategory Category { get; }
        public RegularEventType EventType { get; }

        public RegularEventCalculatorResult(
            RegularEventCategory category,
            RegularEventType eventType
        ) {
            Category = category;
            EventType = eventType;
        }
    }
}
