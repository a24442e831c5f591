using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BraroTro;
using System.Drawing;

namespace WorkflowData
{
	/// <summary>
	/// Representiert eine Maske innerhalb eines mobile Workflows
	/// </summary>
	[Serializable()]
	public class WorkForm : IPlaceholderContainer
	{
		#region Members
		/// <summary>
		/// Snapshot and list sizes taken by MakeCopy. HasChanges compares the sizes separately from
		/// the cloned state.
		/// </summary>
		object _originalData;                  // Daten bei Load oder letztem Save
		int _originalControlCount;
		int _originalTablesCount;
		int _originalPlaceholderCount;
		int _originalLayoutCount;
		#endregion
		#region Properties
		/// <summary>
		/// Eindeutige ID des Work-Formulars (GUID). 
		/// </summary>
		public Guid IdWorkForm { get; set; }

		/// <summary>
		/// Filename für das Speichern des Workflows
		/// Der Property wird nicht serialisiert und muss anschliessend vom Caller gesetzt werden
		/// </summary>
		[XmlIgnore]
		public string Filename { get; set; }

		/// <summary>
		/// Name des Formulars.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// RuntimeKey to identify the form on a server. 
		/// </summary>
		public string RuntimeKey { get; set; }

		/// <summary>
		/// This form is related to plugin. If the form is saved, the data will be encrypted for this plugin
		/// </summary>
		public string RelatedPlugin { get; set; }

		/// <summary>
		/// Save Encrypted if RelatedPlugin is filled
		/// </summary>
		public bool SaveCryptic { get; set; }

		/// <summary>
		/// Form is loaded in protected mode.  
		/// </summary>
		[XmlIgnore]
		public bool ProtectedMode { get; private set; }

		/// <summary>
		/// Calculated by objects, to indicate that this form neeeds to be saved
		/// This property will not be serialized
		/// </summary>
		[XmlIgnore]
		public bool IsNew { get; set; }

		/// <summary>
		/// Definierte Steuerelemente (Fonds) im Maskenformular.
		/// </summary>
		public List<WorkFormData> Controls { get; set; }

		/// <summary>
		/// Benutze Datenbanktabellen
		/// </summary>
		public List<string> Tables { get; set; }

		/// <summary>
		/// Script das beim Start der Form ausgeführt wird
		/// </summary>
		public string StartupScript { get; set; }

		/// <summary>
		/// Liste mit allen Placeholders, welche innerhalb des Formulars verwendet werden. 
		/// Name muss eindeutig sein.
		/// </summary>
		public PlaceholderList Placeholders { get; set; }

		/// <summary>
		/// Default Gruppe, für welche dieses Formular aktiv ist. 
		/// Wenn der Wert leer ist, ist das Formular für alle aktiv
		/// </summary>
		[XmlIgnore]
		public string DefaultGroupString { get; set; }

		/// <summary>
		/// Liste der Formular-Gruppen, für welche dieses Layout aktiv ist
		/// </summary>
		public List<string> DefaultGroups { get; set; }

		/// <summary>
		/// Liste der Formular-Layouts
		/// </summary>
		public List<WorkFormLayout> Layouts { get; set; }

		/// <summary>
		/// Größe des Maskenformulars. 
		/// </summary>
		public Size FormSize { get; set; }

		/// <summary>
		/// Icon for Mobile Form in List
		/// </summary>
		public string IconMobileForm { get; set; }

		/// <summary>
		/// Returns the image icon with a path, resolved to the workflow path (only for Designer and CPC)
		/// </summary>
		[XmlIgnore]
		public string IconMobileFormFullPath
		{
			get
			{
				// Empty means no icon. A rooted path is returned as it is. A relative path is
				// combined with Settings.WorkingDirectory, e.g. "icon.png" becomes
				// WorkingDirectory\icon.png.
				if (this.IconMobileForm == string.Empty)
				{
					return string.Empty;
				}
				else if (Path.IsPathRooted(this.IconMobileForm))
				{
					return this.IconMobileForm;
				}
				else
				{
					return Path.Combine(Settings.WorkingDirectory, this.IconMobileForm);
				}
			}
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public WorkForm()
		{
			// Each construction creates a new GUID.
			this.IdWorkForm = Guid.NewGuid();
			// The capacities are only starting sizes. Placeholders is not created here and stays
			// null until MakeCopy creates it or deserialization sets it.
			this.Controls = new List<WorkFormData>(10);
			this.Tables = new List<string>(2);
			this.Layouts = new List<WorkFormLayout>(2);
			this.DefaultGroups = new List<string>(2);

			// IsNew stays true until SaveWorkForm or LoadWorkForm clears it.
			this.IsNew = true;
			_originalControlCount = 0;
			_originalTablesCount = 0;
			_originalPlaceholderCount = 0;
			_originalLayoutCount = 0;
			this.RuntimeKey = string.Empty;
			this.RelatedPlugin = string.Empty;
			this.SaveCryptic = false;
			this.ProtectedMode = false;
			this.Name = string.Empty;
			this.FormSize = new Size(0, 0);
			this.IconMobileForm = string.Empty;
		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Speichert das Formular an den aktuellen Platz. Wenn das Formular noch nicht zugewiesen ist, 
		/// muss die Property Filename zugewiesen sein.
		/// </summary>
		public void SaveWorkForm()
		{
			// OrderBy is stable, so controls with the same TabIndex keep their relative order.
			// Controls is replaced by a new list, so code that holds the old list does not see
			// later changes.
			var list = Controls.OrderBy(c => c.TabIndex);
			this.Controls = list.ToList();

			// The test is case-sensitive: only ".wfoe" saves encrypted, and ".WFOE" is written as
			// plain XML.
			if (Path.GetExtension(this.Filename) == ".wfoe")
			{
				// This throws unless SaveCryptic is set and RelatedPlugin is filled, so a .wfoe
				// filename needs both.
				this.SaveWorkFormEncrypted();
			}
			else
			{
				DataMain.SaveXML(this.Filename, this);
			}

			// IsNew and the snapshot change only after the write succeeds. If saving throws,
			// HasChanges still reports the unsaved edits.
			IsNew = false;
			this.MakeCopy();
		}

		/// <summary>
		/// Saves the workform encrypted to a file. The workform will be encrypted 
		/// with the encoding key for the specified plugin
		/// </summary>
		/// <param name="Filename"></param>
		/// <param name="pluginName"></param>
		/// <param name="pluginEncodingKey"></param>
		public void SaveWorkFormEncrypted(string Filename, string pluginName, string pluginEncodingKey)
		{
			// The caller supplies the key; this overload does not check SaveCryptic or
			// PluginEncodingKeys.
			DataMain.SaveDataEncrypted(Filename, this, pluginName, pluginEncodingKey);
		}

		/// <summary>
		/// Saves the encrypted workform to the last specified filename = thi.filename
		/// </summary>
		public void SaveWorkFormEncrypted()
		{
			if (this.SaveCryptic && this.RelatedPlugin != string.Empty)
			{
				string encodingKey;

				// PluginEncodingKeys is read only inside the Semaphor block. The guard is released
				// before the file is written.
				using (Semaphor semaphor = new Semaphor(DataMain.PluginEncodingKeys, 2000))
				{
					// A missing key throws; the form is never written unencrypted in its place.
					if (!DataMain.PluginEncodingKeys.ContainsKey(this.RelatedPlugin))
					{
						throw new Exception(string.Format("Keine Lizenz für Plugin '{0}' vorhanden", this.RelatedPlugin));
					}
					encodingKey = DataMain.PluginEncodingKeys[this.RelatedPlugin];
				}

				this.SaveWorkFormEncrypted(this.Filename, this.RelatedPlugin, encodingKey);
			}
			else
			{
				// Reached when SaveCryptic is false or RelatedPlugin is empty.
				throw new Exception("Dieses Formular ist nicht für die verschlüsselte Speicherung vorgesehen");
			}
		}

		/// <summary>
		/// Lädt das Work-Formular vom aktuellern Ort und liefert die Instanz zurück
		/// </summary>
		/// <param name="Filename"></param>
		/// <returns></returns>
		public static WorkForm LoadWorkForm(string Filename)
		{
			WorkForm wf;

			// The same case-sensitive extension test as in SaveWorkForm.
			if (Path.GetExtension(Filename) == ".wfoe")    // Encrypted
			{
				wf = (WorkForm)DataMain.LoadDataEncrypted(Filename, typeof(WorkForm));
				// ProtectedMode has a private setter and is XmlIgnore, so loading a .wfoe file is
				// the only path that sets it to true.
				wf.ProtectedMode = true;
			}
			else
			{
				wf = (WorkForm)DataMain.LoadXML(Filename, typeof(WorkForm));
			}

			// Order matters here. Duplicate names are corrected before MakeCopy, so the renamed
			// names become the baseline and do not count as changes just after loading.
			wf.IsNew = false;
			// Filename is XmlIgnore and must be restored from the path that was loaded.
			wf.Filename = Filename;
			wf.CorrectDoubleControlNames();
			wf.MakeCopy();

			return wf;
		}

		/// <summary>
		/// Check for double control names. If a name is used twice, the the second ist changed to name+"x"
		/// </summary>
		public void CorrectDoubleControlNames()
		{
			// Names are compared case-insensitively. The first control keeps its name and later
			// duplicates are renamed.
			List<string> controlNames = new List<string>(this.Controls.Count);

			foreach (var ctrl in this.Controls)
			{
				// Namen noch nicht vorhanden => keine Korrektur
				if (controlNames.Find(x => x.ToLower() == ctrl.Name.ToLower()) == null)
				{
					controlNames.Add(ctrl.Name);
					continue;
				}

				// Wiederhole bis ein freier Name gefunden wird
				while (controlNames.Find(x => x.ToLower() == ctrl.Name.ToLower()) != null)
				{
					// "x" is appended until the name is free. Example: Edit, edit and EDIT stay
					// Edit, become editx, and become EDITxx, because "EDITx" already matches
					// editx.
					ctrl.Name = ctrl.Name + "x";
				}

				controlNames.Add(ctrl.Name);
			}
		}

		/// <summary>
		/// Liefert true, wenn gegenüber dem letzten Zustand Änderungen vorgenommen wurden
		/// </summary>
		/// <returns></returns>
		public virtual bool HasChanges()
		{
			// No snapshot means MakeCopy never ran, so the form was neither loaded nor saved.
			if (_originalData == null)
			{
				return true;                            // Filename nicht gesetzt
			}

			// Controls, grid columns, placeholders and layouts each have their own snapshots,
			// which are checked below in addition to this form-level comparison.
			if (_originalData.IsIdentic(this) == false)
			{
				return true;
			}

			// Anzahl Controls und Tablenames
			if (_originalControlCount != Controls.Count || _originalTablesCount != Tables.Count)
			{
				return true;
			}

			// Änderungen in Controls?
			foreach (var ctrl in this.Controls)
			{
				if (ctrl.HasChanges())
				{
					return true;
				}
				// Grid columns are not covered by the control's own HasChanges, so each column
				// snapshot is checked as well.
				if (ctrl.ControlType == WorkFormControlTypeEnum.DataGridView)
				{
					WFDataGridView data = (WFDataGridView)ctrl;
					if (data.Columns != null)
					{
						foreach (WFDataGridViewColumn column in data.Columns)
						{
							if (column.HasChanges())
							{
								return true;
							}
						}
					}
				}
			}

			// Placeholders is not null here, because _originalData is only set by MakeCopy, and
			// MakeCopy creates the list.
			if (_originalPlaceholderCount != this.Placeholders.Count)
			{
				return true;
			}

			// Änderungen in DataNodes?
			if (this.Placeholders.HasChanges())
			{
				return true;
			}

			// Anzahl Layouts und Layout-Data
			if (_originalLayoutCount != this.Layouts.Count)
			{
				return true;
			}

			// Änderungen in Layouts?
			foreach (var layout in this.Layouts)
			{
				if (layout.HasChanges())
				{
					return true;
				}

				// Änderungen im LayoutData?
				foreach (WorkFormLayoutData data in layout.LayoutData)
				{
					if (data.HasChanges())
					{
						return true;
					}
				}
			}

			// False only when every count matches and no element reports a change.
			return false;
		}

		/// <summary>
		/// Kopiert den aktuellen Stand in _originalData
		/// </summary>
		internal void MakeCopy()
		{
			// Ensure default value for Placeholders
			if (this.Placeholders == null)
			{
				// The list is created before Clone, so neither the snapshot nor the count below
				// sees null. A form loaded without placeholders gets an empty list here.
				this.Placeholders = new PlaceholderList();
			}

			_originalData = this.Clone();
			// The counts are taken together with the clone; HasChanges compares against both.
			_originalControlCount = Controls.Count;
			_originalTablesCount = this.Tables.Count;
			_originalPlaceholderCount = this.Placeholders.Count;
			_originalLayoutCount = this.Layouts.Count;

			// Controls abspeichern um Änderungen erkennen zu können
			foreach (var ctrl in Controls)
			{
				// Each element keeps its own snapshot so that HasChanges can test them one by one.
				ctrl.MakeCopy();

				if (ctrl.ControlType == WorkFormControlTypeEnum.DataGridView)
				{
					WFDataGridView data = (WFDataGridView)ctrl;
					if (data.Columns == null)
					{
						// A null column list from loading is replaced with an empty one, so
						// HasChanges later iterates a list.
						data.Columns = new List<WFDataGridViewColumn>();
					}
					foreach (WFDataGridViewColumn column in data.Columns)
					{
						column.MakeCopy();
					}
				}
			}

			// Placeholders abspeichern um Änderungen erkennen zu können
			foreach (Placeholder node in this.Placeholders)
			{
				node.MakeCopy();
			}

			// Layouts abspeichern um Änderungen erkennen zu können
			foreach (var layout in this.Layouts)
			{
				layout.MakeCopy();
				foreach (var data in layout.LayoutData)
				{
					data.MakeCopy();
				}
			}
		}

		/// <summary>
		/// Liefert das Control anhand des Namens. 
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public WorkFormData GetControl(string Name)
		{
			foreach (var control in this.Controls)
			{
				// The name comparison is case-insensitive and the first match wins. Returns null
				// when no control matches.
				if (control.Name.ToLower() == Name.ToLower())
				{
					return control;
				}
			}

			return null;
		}

		/// <summary>
		/// Liefert das Control anhand der Id. 
		/// </summary>
		/// <param name="Id"></param>
		/// <returns></returns>
		public WorkFormData GetControl(Guid Id)
		{
			foreach (var control in this.Controls)
			{
				// Returns null when no control has this id.
				if (control.IdControl == Id)
				{
					return control;
				}
			}

			return null;
		}

		/// <summary>
		/// Entfernen eines Control aus der Controls-Collection anhand der Id des Controls
		/// </summary>
		/// <param name="Id"></param>
		public void RemoveControl(Guid Id)
		{
			WorkFormData toRemove = null;
			foreach (var control in this.Controls)
			{
				if (control.IdControl == Id)
				{
					toRemove = control;
					break;
				}
			}
			// An unknown id does nothing. A removed control's entry is also taken out of every
			// layout, so the layouts keep no data for it.
			if (toRemove != null)
			{
				// Controls entfernen
				this.Controls.Remove(toRemove);

				// auch in Layouts austragen
				foreach (var layout in this.Layouts)
				{
					// Only the first entry per layout is removed; a second entry for the same
					// control would remain.
					WorkFormLayoutData toRemoveData = layout.LayoutData.FirstOrDefault(x => x.IdControl == toRemove.IdControl);
					if (toRemoveData != null)
					{
						layout.LayoutData.Remove(toRemoveData);
					}
				}
			}
		}

		/// <summary>
		/// Liefert den nächsten freien Tabindex
		/// </summary>
		/// <returns></returns>
		public int GetNewTabIndex()
		{
			// An empty form starts at 1. Otherwise the result is one above the highest index, e.g.
			// 1, 4, 2 gives 5. Gaps are not reused.
			if (this.Controls.Count == 0)
			{
				return 1;
			}

			return (Controls.Max(x => x.TabIndex) + 1);
		}

		/// <summary>
		/// Liefert das nächste Control bezogen auf "Control" anhand des TabIndex 
		/// Wird null zurückgeliefert, dann gibt es kein Control
		/// </summary>
		/// <param name="Control"></param>
		/// <returns></returns>
		public WorkFormData GetNextControl(WorkFormData Control)
		{
			// Returns the smallest TabIndex strictly above Control's, or null after the last
			// control. Example: indexes 1, 3, 3, 7 with Control at 3 give the control at 7. On
			// equal indexes, the first in list order wins.
			WorkFormData NextControl = null;

			foreach (WorkFormData CurrentControl in this.Controls)
			{
				if (CurrentControl.TabIndex > Control.TabIndex)
				{
					if (NextControl == null)
					{
						NextControl = CurrentControl;
					}
					else if (CurrentControl.TabIndex < NextControl.TabIndex)
					{
						NextControl = CurrentControl;
					}
				}
			}

			return NextControl;
		}

		/// <summary>
		/// Löscht ein Layout mit wenn es vorhanden ist
		/// </summary>
		/// <param name="name"></param>
		public void DeleteLayout(string name)
		{
			// The name comparison is case-insensitive, and only the first matching layout is
			// removed.
			WorkFormLayout element = this.Layouts.FirstOrDefault<WorkFormLayout>(x => x.Name.ToLower() == name.ToLower());
			if (element != null)
			{
				this.Layouts.Remove(element);
			}
		}

		/// <summary>
		/// The four properties that a layout can override for each control.
		/// </summary>
		public enum LayoutDataType { Location, Size, Text, Font }

		/// <summary>
		/// Speichert ein Property für das definierte LayoutData.
		/// </summary>
		/// <param name="layoutName">Wenn der LayoutName default oder Leer ist, wird direkt aut das Control zugegriffen, sonst das LayoutChild</param>
		/// <param name="dataType"></param>
		/// <param name="value"></param>
		public void LayoutSetData(string layoutName, Guid idControl, WorkForm.LayoutDataType dataType, object value)
		{
			// Matching is case-insensitive. An empty name or "default" writes to the control
			// itself, and any other name writes to that layout's entry.
			layoutName = layoutName.ToLower();

			if (layoutName == string.Empty || layoutName == "default")
			{
				WorkFormData ctrl = this.Controls.FirstOrDefault<WorkFormData>(x => x.IdControl == idControl);
				// An unknown control id writes nothing.
				if (ctrl == null)
				{
					return;
				}

				switch (dataType)
				{
					// Font and Text use value.ToString(), so value must not be null. Location and
					// Size need a boxed Point or Size, or the cast throws.
					case LayoutDataType.Font:
						ctrl.Font = value.ToString();
						break;

					case LayoutDataType.Location:
						ctrl.Location = (Point)value;
						break;

					case LayoutDataType.Size:
						ctrl.Size = (Size)value;
						break;

					case LayoutDataType.Text:
						ctrl.Text = value.ToString();
						break;
				}
			}
			else
			{
				WorkFormLayoutData data;

				// Suche das Layout
				WorkFormLayout layout = this.Layouts.FirstOrDefault<WorkFormLayout>(x => x.Name.ToLower() == layoutName);
				// A layout name that does not exist is ignored; layouts are not created here.
				if (layout != null)
				{
					// Layout gefunden => suche Datenelement
					data = layout.LayoutData.FirstOrDefault<WorkFormLayoutData>(x => x.IdControl == idControl);
					
					// Nicht  vorhanden => Neuanlage
					if (data == null)
					{
						// A new entry copies the control's current Location, Size, Text and Font,
						// so only the property set below differs. An unknown control id throws
						// here.
						data = this.CreateLayoutDataElement(idControl);
						layout.LayoutData.Add(data);
					}

					switch (dataType)
					{
						case LayoutDataType.Font:
							data.Font = value.ToString();
							break;

						case LayoutDataType.Location:
							data.Location = (Point)value;
							break;

						case LayoutDataType.Size:
							data.Size = (Size)value;
							break;

						case LayoutDataType.Text:
							data.Text = value.ToString();
							break;
					}
				}
			}
		}

		/// <summary>
		/// Gibt das Layout anhand des Namens zurück
		/// </summary>
		/// <param name="layoutName"></param>
		/// <returns></returns>
		public WorkFormLayout GetLayout(string layoutName)
		{
			// layoutName must not be null.
			layoutName = layoutName.ToLower();

			if (layoutName != string.Empty || layoutName != "default")
			{
				return this.Layouts.FirstOrDefault<WorkFormLayout>(x => x.Name.ToLower() == layoutName);
			}

			return null;
		}


		/// <summary>
		/// Gibt den LayoutDataType für ein Layout samt dem Control zurück
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <returns></returns>
		public WorkFormLayoutData LayoutGetData(string layoutName, Guid idControl)
		{
			// Null when either the layout or this control's entry in it is missing.
			WorkFormLayoutData data = null;

			// Suche das Layout
			WorkFormLayout layout = this.GetLayout(layoutName);
			if (layout != null)
			{
				// Layout gefunden => suche Datenelement
				data = layout.LayoutData.FirstOrDefault<WorkFormLayoutData>(x => x.IdControl == idControl);
			}

			return data;
		}

		/// <summary>
		/// Lädt ein Propertie für ein DefaultLayout oder ein "LayoutChild". Wird es in diesem nicht gefunden, wird das Data im Basis-Layout gelesen.
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <param name="dataType"></param>
		/// <returns>Value oder Null</returns>
		public object LayoutGetData(string layoutName, Guid idControl, WorkForm.LayoutDataType dataType)
		{
			// Wenn es das Control nicht gibt, ist etwas schief gelaufen!
			WorkFormData ctrl = this.Controls.FirstOrDefault<WorkFormData>(x => x.IdControl == idControl);
			// Unlike LayoutSetData, an unknown control id throws here.
			if (ctrl == null)
			{
				throw new Exception(string.Format("Control mit id = {0} ist nicht vorhanden", idControl));
			}

			// The fallback is per entry, not per property. Once an entry exists, all four values
			// come from it, and a new entry starts as a copy of the control.
			WorkFormLayoutData data = this.LayoutGetData(layoutName, idControl);

			// Daten für das Layout gefunden
			if (data != null)
			{
				switch (dataType)
				{
					case LayoutDataType.Font:
						return data.Font;
					case LayoutDataType.Location:
						return data.Location;
					case LayoutDataType.Size:
						return data.Size;
					case LayoutDataType.Text:
						return data.Text;
				}
				// Reached only for a dataType outside the four defined values.
				return null;
			}

			// Layout nicht gefunden => tue das Default-Control
			switch (dataType)
			{
				// Without a layout entry, the control's own values are returned.
				case LayoutDataType.Font:
					return ctrl.Font;
				case LayoutDataType.Location:
					return ctrl.Location;
				case LayoutDataType.Size:
					return ctrl.Size;
				case LayoutDataType.Text:
					return ctrl.Text;
			}
			return null;
		}

		/// <summary>
		/// Erstellt ein WorkFormLayout basierend auf ein Control
		/// </summary>
		/// <param name="idControl"></param>
		/// <returns></returns>
		private WorkFormLayoutData CreateLayoutDataElement(Guid idControl)
		{
			// Wenn es das Control nicht gibt, ist etwas schief gelaufen!
			WorkFormData ctrl = this.Controls.FirstOrDefault<WorkFormData>(x => x.IdControl == idControl);
			if (ctrl == null)
			{
				throw new Exception(string.Format("Control mit id = {0} exisitert nicht", idControl));
			}

			// Initialisiern mit Standardwerten
			WorkFormLayoutData data = new WorkFormLayoutData()
			{
				Location = ctrl.Location,
				Size = ctrl.Size,
				Text = ctrl.Text,
				Font = ctrl.Font,
				IdControl = ctrl.IdControl
			};

			return data;
		}

		/// <summary>
		/// Set the location for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <param name="value"></param>
		public void LayoutSetLocation(string layoutName, Guid idControl, Point value)
		{
			this.LayoutSetData(layoutName, idControl, LayoutDataType.Location, value);
		}

		/// <summary>
		/// Gets the location for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <returns></returns>
		public Point LayoutGetLocation(string layoutName, Guid idControl)
		{
			object obj = this.LayoutGetData(layoutName, idControl, LayoutDataType.Location);
			if (obj == null)
			{
				// A null result becomes the origin (0, 0).
				return new Point(0, 0);
			}
			return (Point)obj;
		}

		/// <summary>
		/// Set the size for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <param name="value"></param>
		public void LayoutSetSize(string layoutName, Guid idControl, Size value)
		{
			this.LayoutSetData(layoutName, idControl, LayoutDataType.Size, value);
		}

		/// <summary>
		/// Gets the size for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <returns></returns>
		public Size LayoutGetSize(string layoutName, Guid idControl)
		{
			object obj = this.LayoutGetData(layoutName, idControl, LayoutDataType.Size);
			if (obj == null)
			{
				// A null result becomes 24 x 24.
				return new Size(24, 24);
			}
			return (Size)obj;
		}

		/// <summary>
		/// Set the font for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <param name="value"></param>
		public void LayoutSetFont(string layoutName, Guid idControl, string value)
		{
			this.LayoutSetData(layoutName, idControl, LayoutDataType.Font, value);
		}

		/// <summary>
		/// Gets the font for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <returns></returns>
		public string LayoutGetFont(string layoutName, Guid idControl)
		{
			object obj = this.LayoutGetData(layoutName, idControl, LayoutDataType.Font);
			if (obj == null)
			{
				// A font that was never set is null and is returned as an empty string.
				return string.Empty;
			}
			return obj.ToString();
		}

		/// <summary>
		/// Set the text for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <param name="value"></param>
		public void LayoutSetText(string layoutName, Guid idControl, string value)
		{
			this.LayoutSetData(layoutName, idControl, LayoutDataType.Text, value);
		}

		/// <summary>
		/// Gets the text for a layout / default
		/// </summary>
		/// <param name="layoutName"></param>
		/// <param name="idControl"></param>
		/// <returns></returns>
		public string LayoutGetText(string layoutName, Guid idControl)
		{
			object obj = this.LayoutGetData(layoutName, idControl, LayoutDataType.Text);
			if (obj == null)
			{
				return string.Empty;
			}
			return obj.ToString();
		}

		#endregion

	}
}
