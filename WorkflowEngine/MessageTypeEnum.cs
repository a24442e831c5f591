/*
 * Declares the kinds of message that workflow code can raise.
 */
namespace WorkflowEngineNS
{
	public enum MessageTypeEnum
	{
		Info,
		Important,
		Error,
		View,
		Debug
	}
}
