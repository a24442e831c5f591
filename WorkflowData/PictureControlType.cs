/*
 * Lists picture control kinds; Image is zero, the other is Signature.
 */
namespace WorkflowData {
    public enum PictureControlType {
        Image = 0,
        Signature
    }
}
