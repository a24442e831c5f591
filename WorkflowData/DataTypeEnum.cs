/*
 * Lists data kinds; NextTable, the first member, is zero and default.
 */
namespace WorkflowData {
    public enum DataTypeEnum {
        NextTable,
        Database,
        File,
        FTP,
        SFTP,
        HTTP,
        Time
    }
}
