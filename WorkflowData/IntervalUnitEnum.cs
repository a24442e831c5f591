/*
 * Lists interval units; Seconds is zero, so unset values mean seconds.
 */
namespace WorkflowData {
    public enum IntervalUnitEnum {
        Seconds = 0,
        Minutes,
        Hours,
        Days
    }
}
