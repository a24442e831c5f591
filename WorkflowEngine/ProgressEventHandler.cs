/*
 * Declares the delegate used to report progress through ProgressEventArgs.
 */
namespace WorkflowEngineNS
{
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
