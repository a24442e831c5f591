/*
 * Declares the delegate that carries UI commands for work forms.
 */
namespace WorkflowEngineNS
{
	public delegate void WorkFormUICommandEventHandler(object sender, WorkFormUICommandEventArgs e);
}
