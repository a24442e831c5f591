/*
 * Lists workflow element kinds; Trigger is zero, the default value.
 */
namespace WorkflowData {
    public enum WorkflowElementTypeEnum {
        Trigger = 0,
        Worker
    }
}
