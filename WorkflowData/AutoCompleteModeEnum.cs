/*
 * Lists the autocomplete modes, with None as the zero default.
 */
namespace WorkflowData {
    public enum AutoCompleteModeEnum {
        None = 0,
        Suggest,
        Append,
        SuggestAppend
    }
}
