/*
 * Lists border styles, with None as zero and therefore the default.
 */
namespace WorkflowData {
    public enum BorderStyle {
        None = 0,
        FixedSingle,
        Fixed3D
    }
}
