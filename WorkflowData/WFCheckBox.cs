/*
 * Check box control data for a work form; new instances are typed CheckBox and unchecked.
 */
using System.Xml.Serialization;

namespace WorkflowData
{
	public class WFCheckBox : WorkFormData
	{

		public bool Checked { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFCheckBox() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.CheckBox;
			this.Checked = false;
		}
	}
}
