/*
 * Lists form control kinds, from TextBox at zero through Timer, twelve members in all.
 */
namespace WorkflowData {
    public enum WorkFormControlTypeEnum {
        TextBox = 0,
        Label,
        Button,
        CheckBox,
        DataGridView,
        Picture,
        ComboBox,
        DateTimePicker,
        Calendar,
        Line,
        OpenFileDialog,
        Timer
    }
}
