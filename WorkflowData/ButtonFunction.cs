/*
 * Lists functions a button may carry; None is zero and default.
 */
namespace WorkflowData {
    public enum ButtonFunction {
        None = 0,
        BarcodeScanner,
        Camera,
        SelectPicture
    }
}
