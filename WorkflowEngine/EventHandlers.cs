/*
 * Declares the event delegates for global-variable changes and for messages raised by workflow
 * code.
 */
namespace WorkflowEngineNS
{
	public delegate void GlobalVariableEventHandler(object sender, GlobalVariableEventArgs e);
	public delegate void MessageEventHandler(object sender, MessageEventArgs e);
}
