using System;
using BraroTro;

namespace WorkflowData
{
	/// <summary>
	/// Ein einzelne Spalte im DataGridView-Control
	/// </summary>
	public class WFDataGridViewColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public WFDataGridViewColumn()
		{
			this.Position = 0;
			this.ColumnType = ColumnTypeEnum.Text;
			this.AutoSize = AutoSizeEnum.NotSet;
			this.FillWeight = 100;
			this.Width = 120;
			this.TextAlign = TextAlignEnum.Left;

			// The mobile layout values start at -1 (-1.0 for the font size) instead of 0. Word
			// wrap starts on, with at most one line shown.
			this.MobileLine = -1;
			this.MobileColumnn = -1;
			this.MobileWidth = -1;
			this.MobileFontSize = -1.0d;
			this.MobileWordWrap = true;
			this.MobileMaxLineCount = 1;
		}

		#region Members
		/// <summary>
		/// Filled by MakeCopy and null until then.
		/// </summary>
		internal object _originalData; // Daten bei Load oder letztem Save
		#endregion

		#region Events
		/// <summary>
		/// Für dieses Maskenelement wurden Änderungen vorgenommen
		/// </summary>
		public virtual bool HasChanges()
		{
			// A column without a snapshot always counts as changed.
			if (_originalData == null)
			{
				return true;
			}

			// Changed whenever the snapshot from MakeCopy is not identical to the current state.
			return (!_originalData.IsIdentic(this));
		}

		/// <summary>
		/// Kopiert den aktuellen Stand in _originalData
		/// </summary>
		public void MakeCopy()
		{
			// WorkForm.MakeCopy calls this for every grid column after a load or save, so this
			// clone becomes the baseline for HasChanges.
			_originalData = (this.Clone());
		}
		#endregion

		#region Properties

		/// <summary>
		/// Überschrift in der DataGridView
		/// </summary>
		public string HeaderText { get; set; }

		/// <summary>
		/// Feldname in der Source. 
		/// </summary>
		public string DataPropertyName { get; set; }

		/// <summary>
		/// Index im GridView je niedriger je weiter links
		/// </summary>
		public int Position { get; set; }

		/// <summary>
		/// Typ der Spalte. Wenn Text = > in Textbox anzeigen
		/// </summary>
		public ColumnTypeEnum ColumnType { get; set; }

		/// <summary>
		/// AutoSize. Not Set = Man kann nichts beeinflussen!
		/// </summary>
		public AutoSizeEnum AutoSize { get; set; }

		/// <summary>
		/// Je höher der Wert desto breiter wird die Spalte beim Füllen eines DataGridView- Objektes
		/// </summary>
		public int FillWeight { get; set; }

		/// <summary>
		/// Breite, wenn nicht AutoSize aber FillWeight auf false ist
		/// </summary>
		public int Width { get; set; }

		/// <summary>
		/// Ausrichtung des Textes in der Spalte
		/// </summary>
		public TextAlignEnum TextAlign { get; set; }

		/// <summary>
		/// Format des Textes in der Spalte für die Anzeige. 
		/// Z.B. DD.MM.YYYY für ein Datum. 
		/// </summary>
		public string Format { get; set; }

		public int MobileLine { get; set; }

		public int MobileColumnn { get; set; }

		public int MobileWidth { get; set; }

		public double MobileFontSize { get; set; }

		public bool MobileWordWrap { get; set; }

		public int MobileMaxLineCount { get; set; }

		#endregion

		#region Public Methods
		/// <summary>
		/// Liefert alle Parameter für die Spalten
		/// </summary>
		/// <returns></returns>
		public static string[] GetColumsTypes()
		{
			// Enum.GetNames orders the names by underlying value, not by declaration, so a list
			// filled from it follows that order.
			return Enum.GetNames(typeof(ColumnTypeEnum));
		}

		/// <summary>
		/// Liefert alle Parameter für die AutoSize-Einstellung
		/// </summary>
		/// <returns></returns>
		public static string[] GetAutoSizes()
		{
			return Enum.GetNames(typeof(AutoSizeEnum));
		}

		/// <summary>
		/// Liefert alle Parameter für die Textausrichtung 
		/// </summary>
		/// <returns></returns>
		public static string[] GetTextAlign()
		{
			return Enum.GetNames(typeof(TextAlignEnum));
		}
		#endregion
	}
}
