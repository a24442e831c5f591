/*
 * Lists drop-down styles; DropDown is zero and therefore the default.
 */
namespace WorkflowData {
    public enum DropDownStyleEnum {
        DropDown = 0,
        DropDownList,
        Simple
    }
}
