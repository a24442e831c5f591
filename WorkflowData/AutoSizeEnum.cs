/*
 * Lists sizing modes; NotSet is zero, the default for unset values.
 */
namespace WorkflowData {
    public enum AutoSizeEnum {
        NotSet = 0,
        AllCells,
        DisplayedCells,
        Fill
    }
}
