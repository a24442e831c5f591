/*
 * Lists column kinds; Text is zero and thus the default value.
 */
namespace WorkflowData {
    public enum ColumnTypeEnum {
        Text,
        CheckBox,
        Image
    }
}
