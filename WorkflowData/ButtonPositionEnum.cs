/*
 * Lists button sides; Right is zero, so it is the default.
 */
namespace WorkflowData {
    public enum ButtonPositionEnum {
        Right,
        Left
    }
}
