using System.Xml.Serialization;

namespace WorkflowData
{
	public class WFComboBox : WorkFormData
	{
		/// <summary>
		/// Inhalt der ListView. Die Werte sind mit $ getrennt. 
		/// </summary>
		public string Items { get; set; }

		/// <summary>
		/// Script das beim ValueChange aufgerufen wird. 
		/// </summary>
		public string Command { get; set; }

		/// <summary>
		/// Max. Höhe der Liste
		/// </summary>
		public int DropDownHeight { get; set; }

		/// <summary>
		/// Im editierbaren Modus manuelle Eingabe erlauben?
		/// </summary>
		public DropDownStyleEnum DropDownStyle { get; set; }

		/// <summary>
		/// Max. Breite der Liste
		/// </summary>
		public int DropDownWidth { get; set; }

		/// <summary>
		/// Im editierbaren Modus AutoEingabe einschalten?
		/// </summary>
		public AutoCompleteModeEnum AutoCompleteMode { get; set; }

		/// <summary>
		/// Ausrichtung des Textes 
		/// </summary>
		public TextAlignEnum TextAlign { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFComboBox() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.ComboBox;
			// Items and Command start empty rather than null, so Items can be split on $ and
			// Command tested for content without a null check.
			this.Items = string.Empty;
			this.Command = string.Empty;
			this.AutoCompleteMode = AutoCompleteModeEnum.None;
			// DropDownHeight, DropDownWidth and DropDownStyle are not set here and keep their type
			// defaults: 0 for both sizes and the zero value of the enum.
			this.TextAlign = TextAlignEnum.Left;
		}
	}
}
