/*
 * Text box control data for a work form. It holds input options such as multiline, scroll bars,
 * length limit, keyboard type and HTML editing, and the constructor sets their defaults. Two
 * read-only properties split the Windows Forms ScrollBars value into separate horizontal and
 * vertical flags.
 */
using System.Windows.Forms;

namespace WorkflowData
{
	public class WFTextBox : WorkFormData
	{
		public bool Multiline { get; set; }
		public ScrollBars ScrollBars { get; set; }
		public string ExitCode { get; set; }
		public bool ReadOnly { get; set; }
		public bool WordWrap { get; set; }
		public int MaxLength { get; set; }
		public TextAlignEnum TextAlign { get; set; }
		public KeyboardTypeEnum KeyboardType { get; set; }
		public bool DisableKeyboard { get; set; }
		public bool IsHtmlEditor { get; set; }
		public string CssFile { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFTextBox() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.TextBox;
			this.Multiline = false;
			this.ScrollBars = ScrollBars.None;
			this.ExitCode = string.Empty;
			this.ReadOnly = false;
			this.WordWrap = true;
			this.MaxLength = 0;
			this.TextAlign = TextAlignEnum.Left;
			this.KeyboardType = KeyboardTypeEnum.Default;
			this.DisableKeyboard = false;
			this.IsHtmlEditor = false;
			this.CssFile = string.Empty;
		}

		/// <summary>
		/// Returns true if textBox has a horizontal scrollbar
		/// </summary>
		public bool ScrollBarsHorizontal
		{
			get
			{
				// Both counts as horizontal, so None or Vertical alone yields false.
				return (ScrollBars == ScrollBars.Horizontal || ScrollBars == ScrollBars.Both);
			}
		}

		/// <summary>
		/// Returns true if textBox has a vertical scrollbar
		/// </summary>
		public bool ScrollBarsVertical
		{
			get
			{
				// Both counts as vertical too, so Horizontal alone yields false.
				return (ScrollBars == ScrollBars.Vertical || ScrollBars == ScrollBars.Both);
			}
		}
	}
}
