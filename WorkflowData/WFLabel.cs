/*
 * Label control data for a work form, typed Label and left-aligned by default.
 */
namespace WorkflowData
{
	public class WFLabel : WorkFormData
	{

		public TextAlignEnum TextAlign { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFLabel() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.Label;
			this.TextAlign = TextAlignEnum.Left;
		}
	}
}
