using System;
using BraroTro;
using System.Drawing;
using System.Xml.Serialization;

namespace WorkflowData
{
	/// <summary>
	/// Basisklasse von Workflow Controls
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(WFTextBox))]
	[XmlInclude(typeof(WFLabel))]
	[XmlInclude(typeof(WFButton))]
	[XmlInclude(typeof(WFTimer))]
	[XmlInclude(typeof(WFCheckBox))]
	[XmlInclude(typeof(WFPicture))]
	[XmlInclude(typeof(WFDataGridView))]
	[XmlInclude(typeof(WFComboBox))]
	[XmlInclude(typeof(WFDateTimePicker))]
	[XmlInclude(typeof(WFCalendar))]
	[XmlInclude(typeof(WFLine))]
	[XmlInclude(typeof(WFOpenFileDialog))]
	public abstract class WorkFormData
	{

		#region Members
		/// <summary>
		/// Every concrete control type must be listed with XmlInclude on this class, or
		/// XmlSerializer cannot write a Controls list that contains it. This field holds the
		/// snapshot from MakeCopy and stays null until then.
		/// </summary>
		internal object _originalData; // Daten bei Load oder letztem Save
		#endregion

		#region Properties
		/// <summary>
		/// Eindeutige ID des Controls (GUID). 
		/// </summary>
		public Guid IdControl { get; set; }

		/// <summary>
		/// Position des Controls innerhalb des Workflow-Formulars.
		/// </summary>
		public Point Location { get; set; }

		/// <summary>
		/// Größe des Controls innerhalb des Workflow-Formulars.
		/// </summary>
		public Size Size { get; set; }

		/// <summary>
		/// Art des Workflow-Controls z.B. Textbox, Label oder Button.
		/// </summary>
		public WorkFormControlTypeEnum ControlType { get; set; }

		/// <summary>
		/// Textanzeige des Control. 
		/// </summary>
		public string Text { get; set; }

		/// <summary>
		/// Eindeutiger Name des Controls innerhalb des Formulars.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Farbe des Covntrols als (Integer-Wert)
		/// </summary>
		public string BackColor { get; set; }

		/// <summary>
		/// Index für Tabulator-Verarbeitung input der ein Eingabemaske
		/// </summary>
		public int TabIndex { get; set; }

		/// <summary>
		/// Name und Grösse des Font wie ASCII-String
		/// </summary>
		public string Font { get; set; }

		/// <summary>
		/// Anzeigewerte zur Verwendung in einer ListBox
		/// </summary>
		public string DisplayValue
		{
			get
			{
				// A tab separates the name from the type, e.g. "Edit1 \tTextBox".
				return string.Format("{0} \t{1}", Name, ControlType);
			}
		}

		/// <summary>
		/// Legt fest ob das Control sichtbar ist
		/// </summary>
		public bool IsVisible { get; set; }

		/// <summary>
		/// Die Workform-Gruppe, bei welcher dieses Formular erscheint
		/// </summary>
		public string Group { get; set; }

		/// <summary>
		/// Header anzeigen?
		/// </summary>
		public bool ShowHeader { get; set; }

		/// <summary>
		/// XPos für Location.X
		/// </summary>
		[XmlIgnore]
		public int PosX
		{
			get
			{
				return Location.X;
			}
			set
			{
				// Point is a struct, so a new Point is assigned and the other coordinate is kept.
				// These helpers are XmlIgnore; only Location and Size are serialized.
				Location = new Point(value, Location.Y);
			}
		}

		/// <summary>
		/// YPos für Location.X
		/// </summary>
		[XmlIgnore]
		public int PosY
		{
			get
			{
				return Location.Y;
			}
			set
			{
				Location = new Point(Location.X, value);
			}
		}

		/// <summary>
		/// Weite für Size.Width
		/// </summary>
		[XmlIgnore]
		public int SizeWidth
		{
			get
			{
				return Size.Width;
			}
			set
			{
				// Size is a struct as well; setting the width keeps the current height.
				Size = new Size(value, Size.Height);
			}
		}

		/// <summary>
		/// Höhe für Size.Height
		/// </summary>
		[XmlIgnore]
		public int SizeHeight
		{
			get
			{
				return Size.Height;
			}
			set
			{
				Size = new Size(Size.Width, value);
			}
		}
		#endregion

		#region Constructor
		public WorkFormData()
		{
			// A new GUID per instance. Location, Size, Font, BackColor and TabIndex keep their
			// defaults: empty point and size, null strings, and 0.
			this.IdControl = Guid.NewGuid();
			this.Text = string.Empty;
			this.Name = string.Empty;
			this.Group = string.Empty;
			this.IsVisible = true;
			this.ShowHeader = true;
		}
		#endregion

		#region Events
		/// <summary>
		/// Für dieses Maskenelement wurden Änderungen vorgenommen
		/// </summary>
		public virtual bool HasChanges()
		{
			if (_originalData == null)
			{
				return true;
			}

			return (!_originalData.IsIdentic(this));
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Kopiert den aktuellen Stand in _originalData
		/// </summary>
		internal void MakeCopy()
		{
			// The whole control is cloned; HasChanges compares against this clone.
			_originalData = (this.Clone());
		}

		/// <summary>
		/// Return field DisplayValue an Standardstring
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return DisplayValue;
		}

		/// <summary>
		/// GetBackColor
		/// </summary>
		/// <param name="DefaultColor"></param>
		public System.Drawing.Color GetBackColor(System.Drawing.Color DefaultColor)
		{

			try
			{
				// Null, empty, "Control", "Window" and the two listed numeric strings return
				// DefaultColor. Any exception while parsing also returns DefaultColor.
				if (this.BackColor != null && this.BackColor != string.Empty && this.BackColor != "Control" && this.BackColor != "Window" && this.BackColor != "-986896" && this.BackColor != "-1")
				{
					if (this.BackColor.IsInteger())
					{
						// An integer string is read as a 32-bit ARGB value, and any other text as
						// a color name.
						return System.Drawing.Color.FromArgb(this.BackColor.GetInteger());
					}
					else
					{
						return System.Drawing.Color.FromName(this.BackColor);
					}
				}
				else
				{
					return DefaultColor;
				}
			}
			catch
			{
				return DefaultColor;
			}
		}
		#endregion
	}
}
