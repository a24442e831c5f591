/*
 * Lists keyboard types for input; Default is zero and default value.
 */
namespace WorkflowData {
    public enum KeyboardTypeEnum {
        Default = 0,
        Email,
        Numeric,
        Telephone,
        Text,
        Url,
        Chat,
        Plain
    }
}
