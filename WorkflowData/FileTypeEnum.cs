/*
 * Lists file types; XML is zero, so None is not the default.
 */
namespace WorkflowData {
    public enum FileTypeEnum {
        XML = 0,
        CSV,
        XLS,
        TXT,
        None,
        Virtual
    }
}
