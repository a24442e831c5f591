/*
 * Lists text alignments; Left is zero, so Right is not the default.
 */
namespace WorkflowData {
    public enum TextAlignEnum {
        Left = 0,
        Right,
        Center
    }
}
