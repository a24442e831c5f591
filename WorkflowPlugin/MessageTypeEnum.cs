/*
 * Message kinds sent with SendMessage; underlying values run 0 to 2 in declared order.
 */
namespace WorkflowPlugin
{
    public enum MessageTypeEnum
    {
        Info,
        Important,
        Error
    }
}
