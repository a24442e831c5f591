/*
 * Lists file operations; Copy is zero, so an unset value means Copy.
 */
namespace WorkflowData {
    public enum FileOperationTypeEnum {
        Copy = 0,
        Move,
        Delete
    }
}
