using System;
using System.Collections.Generic;

namespace WorkflowData
{
	/// <summary>
	/// Definies the functionality of a data grid view
	/// </summary>
	public class WFDataGridView : WorkFormData
	{
		/// <summary>
		/// Liste der anzuzeigenden Columns in der DataGridView. 
		/// </summary>
		public List<WFDataGridViewColumn> Columns { get; set; }

		/// <summary>
		/// Verbindung zur SQL-Datenbank für die DataGridView. Wenn leer => default.
		/// </summary>
		public string ConnectionName { get; set; }

		/// <summary>
		/// Datenbanktabelle oder SQL-View welche in der Grid angezeigt wird. 
		/// </summary>
		public string SourceTable { get; set; }

		/// <summary>
		/// Wenn true, dann wird rechts ein zusätzlicher Button angezeigt mit welchem mann die Zeile auswählt und zum Script im 
		/// SelectButtonScript wechselt
		/// </summary>
		public bool SelectButton { get; set; }

		/// <summary>
		/// If true, selection is shown with check-mark left
		/// </summary>
		public bool SelectionActive { get; set; }

		/// <summary>
		/// Titel des SelectButtons
		/// </summary>
		public string SelectButtonText { get; set; }

		/// <summary>
		/// Absolute Weite des Buttons in Pixel
		/// </summary>
		public int SelectButtonWidth { get; set; }

		/// <summary>
		/// Position bei Anzeige Button
		/// </summary>
		public ButtonPositionEnum SelectButtonPosition { get; set; }

		/// <summary>
		/// Bei einem Klick wird ins Script mit diesem SelectButtonScript gesprungen
		/// </summary>
		public string SelectButtonScript { get; set; }

		/// <summary>
		/// Height of the rows. 0 = Auto
		/// </summary>
		public int RowHeight { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFDataGridView() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.DataGridView;
			// Columns starts as an empty list. WorkForm.MakeCopy also replaces a null list after
			// loading, so every column can take its own snapshot.
			this.Columns = new List<WFDataGridViewColumn>();
			this.SourceTable = string.Empty;
			this.ConnectionName = string.Empty;
			// 0 means automatic row height, as the property comment says.
			this.RowHeight = 0; 
			this.SelectButton = false;
			this.SelectionActive = false;
			// ShowHeader is inherited from WorkFormData, which already sets it to true.
			this.ShowHeader = true;
			this.SelectButtonText = "Select";
			this.SelectButtonWidth = 60;
			this.SelectButtonPosition = ButtonPositionEnum.Right;
			// The default script already declares SelectedRow; its first line says the variable
			// receives the index of the selected row.
			this.SelectButtonScript = "-- Die Variable SelectedRow wird automatisch mit dem Index der selektierten Zeile abgefüllt\r\n" +
				"Declare SelectedRow as Integer\r\n";
		}
	}
}
