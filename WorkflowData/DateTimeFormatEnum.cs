/*
 * Lists date and time formats; Custom is zero, hence the default.
 */
namespace WorkflowData {
    public enum DateTimeFormatEnum {
        Custom = 0,
        Long,
        Short,
        Time
    }
}
