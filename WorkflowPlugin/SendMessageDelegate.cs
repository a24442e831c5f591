/*
 * Signature for SendMessage: message text plus its MessageTypeEnum kind, returning nothing.
 */
namespace WorkflowPlugin
{
    public delegate void SendMessageDelegate(string Message, MessageTypeEnum MessageType);
}
