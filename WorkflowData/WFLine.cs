using BraroTro;

namespace WorkflowData
{
	/// <summary>
	/// WorkForm control for a line
	/// </summary>
	public class WFLine : WorkFormData
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public WFLine()
		{
			// The base constructor runs implicitly and has already set Text to empty.
			this.ControlType = WorkFormControlTypeEnum.Line;
			this.Text = string.Empty;
		}

	}
}
