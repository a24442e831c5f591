/*
 * Lists picture positions; Left is zero, so it is the default.
 */
namespace WorkflowData {
    public enum PictureLocation {
        Left = 0,
        Center,
        Right
    }
}
