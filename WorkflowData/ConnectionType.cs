/*
 * Lists connection kinds; the first member is zero and the default.
 */
namespace WorkflowData {
    public enum ConnectionType {
        OLEDB = 0,
        BueroPlus
    }
}
