using System;
using System.Linq;
using BpApplication;
using System.Data;
using BraroTro;
using WorkflowData;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS
{
	/// <summary>
	/// Klasse kapselt die Dataset des Triggers - Zugriffsdefinitionen (Zugriff auf private Instanzvariable _dataset)
	/// </summary>
	public class TriggerProcess
	{
		private BPDataset _dataset = null;
		private PlaceholderList _placeholders;

		public Trigger Trigger { get; private set; }


		/// <summary>
		/// Konstruktor mit Trigger
		/// </summary>
		/// <param name="TriggerData"></param>
		public TriggerProcess(Trigger TriggerData)
		{
			this.Trigger = TriggerData;

			// The placeholder list is loaded only when the Placeholder function is enabled.
			// Otherwise an empty list stands in, so the lookups below still have a list to use.
			if (FunctionInfo.IsValidFunction("Placeholder"))
			{
				this._placeholders = PlaceholderList.Load();
			}
			else
			{
				// leere Liste wird benötigt im Zusammenhang mit Bildplatzhalter Platzhalter Verarbeitung
				this._placeholders = new PlaceholderList();
			}

			// This loops until a dataset exists and its mandant path passes the check. The
			// connection placeholder is resolved again on each pass, and there is no attempt
			// limit.
			while ((this._dataset == null) || (!BPApplication.CheckMandPath(this._dataset.ConnectionName, this._dataset.MandPath)))
			{
				string Connection = this._placeholders.GetPlaceholderValue(this.Trigger.Connection);
				this._dataset = BPApplication.GetDataset(Connection, this.Trigger.TriggerElement);
			}

			Utility.LogMessage(String.Format("ctor TriggerProcess: {0}" + "\r\n" + "- Connection = {1}" + "\r\n" + "- Table = {2}" + "\r\n" + "- Dataset.ConnectionName = {3}" + "\r\n" + "- Dataset.MandantPath = {4}",
				this.Trigger.Title,
				this.Trigger.Connection,
				this.Trigger.TriggerElement,
				this._dataset.ConnectionName,
				this._dataset.MandPath),
				Utility.LogTypeEnum.Debug,
				Utility.EventIdEnum.TriggerProcess);
		}

		public bool EOF
		{
			get
			{
				return this._dataset.EOF;
			}
		}

		public BPDataset Dataset
		{
			get
			{
				return this._dataset;
			}
		}


		/// <summary>
		/// setzt Filter im Dataset
		/// </summary>
		/// <returns>Anzahl der selektierten Datensätze</returns>
		/// <exception cref="Exception">nur bei nicht lösbaren Platzhalter.</exception>
		public int SetFilter()
		{
			// Value1 mit Platzhalterunterstützung
			object Value1 = this.GetValue(this.Trigger.FilterMinValue);
			// A value starting with "[" is a placeholder. Its resolved text goes through GetValue
			// again, so a placeholder may itself yield a keyword such as "nowdate+1".
			if (Value1.ToString().StartsWith("["))
			{ Value1 = this.GetValue(this._placeholders.GetPlaceholderValue(Value1.ToString())); }

			// Value2 mit Platzhalterunterstützung
			object Value2 = this.GetValue(this.Trigger.FilterMaxValue);
			if (Value2.ToString().StartsWith("["))
			{ Value2 = this.GetValue(this._placeholders.GetPlaceholderValue(Value2.ToString())); }

			// FilterIndex mit Platzhalterunterstützung
			string FilterField = this.Trigger.FilterIndex;
			string FilterFieldExporting = this.Trigger.FilterField;
			// A placeholder filter index must resolve to exactly two parts split on "-", index
			// first and field second, e.g. "ArtNr - ArtNr". Any other count throws.
			if (FilterField.StartsWith("["))
			{
				string[] FilterFields = this._placeholders.GetPlaceholderValue(FilterField).Split("-");
				if (FilterFields.Length != 2)
				{ throw new Exception("Ungültiger Wert für Platzhalter " + FilterField); }

				FilterField = FilterFields[0].Trim();
				FilterFieldExporting = FilterFields[1].Trim();
			}
			this._dataset.SetRange(FilterField, FilterFieldExporting, Value1, Value2);
			// The count is read right after SetRange, so RecordCountFilter holds the size of the
			// filtered set.
			this._dataset.RecordCountFilter = this._dataset.RecordCount;

			// The mandant path is checked again after filtering and throws if it fails.
			BPApplication.CheckMandPathWithException(this._dataset.ConnectionName, this._dataset.MandPath, "TriggerProcess.SetFilter()");

			return this._dataset.RecordCount;
		}


		/// <summary>
		/// Filter wird aufgehoben
		/// </summary>
		public void ReleaseFilter()
		{
			this._dataset.CancelRange();
		}


		/// <summary>
		/// get CurrentRecord. As BPDataClass
		/// </summary>
		/// <returns></returns>
		public BPDataClass GetCurrentRecord()
		{
			return this._dataset.CreateCurrentDataClass();
		}


		/// <summary>
		/// GetRecord with bookmark.
		/// </summary>
		/// <param name="Bookmark">NOTE: No ID it is really the BOOKMARK!</param>
		/// <returns></returns>
        public BPDataClass GetRecord(string Bookmark)
		{
            return this._dataset.GetRecord(Bookmark);
		}


		/// <summary>
		/// GetRecord with ID.
		/// </summary>
		/// <param name="ID">NOTE: No Bookmark it is really the ID!</param>
		/// <returns></returns>
		public BPDataClass GetRecord(int ID)
		{
			return this._dataset.GetRecord("ID", "ID", ID);
		}


		/// <summary>
		/// Get current bookmark.
		/// </summary>
		/// <returns></returns>
		public string GetBookmark()
		{
			return this._dataset.GetBookmark();
		}


		/// <summary>
		/// Get current id.
		/// </summary>
		/// <returns></returns>
		public int GetId()
		{
			return this._dataset.GetId();
		}


		/// <summary>
		/// get info string for current record
		/// </summary>
		/// <returns></returns>
		public string GetInfoString()
		{
			return this._dataset.GetInfoString();
		}


		/// <summary>
		/// Datensatz vorwärts
		/// </summary>
		/// <returns>true, wenn dies möglich war</returns>
		public bool FetchNext()
		{
			return this._dataset.FetchNext();
		}


		/// <summary>
		/// Datensatz rückwärts
		/// </summary>
		/// <returns>true, wenn dies möglich war</returns>
		public bool FetchPrevious()
		{
			return this._dataset.FetchPrevious();
		}


		public bool FetchFirst()
		{
			return this._dataset.FetchFirst();
		}


		/// <summary>
		/// Wenn bei diesem Trigger die Auftragsoptimierung aktiviert ist, 
		/// werden die Auftragsoptimierungsrelevanten Felder gelesen, und ausgegeben.
		/// </summary>
		/// <param name="ArtNr"></param>
		/// <param name="ArtNrMain"></param>
		public void GetArticleOptimizationValues(out string ArtNr, out string ArtNrMain)
		{
			// Es werden nur Werte ausgegeben, wenn die Auftragsoptimierung für diesen Trigger aktiviert ist, 
			if (this.Trigger.eSynKOptimization && (this.Trigger.TriggerElement.ToLower() == "artikel"))
			{
				// Bestandteil sind Artikelnummer.
				ArtNr = this._dataset.GetValueString("ArtNr");
				ArtNrMain = this._dataset.GetValueString("ArtNrAMV"); // (Wenn dieses Feld existiert, wird auch der ArtikelNrMain gesetzt, wenn nicht - z.B. bei Auftragspools - dann bleibt das Feld leer!)
			}
			else
			{
				ArtNr = null;
				ArtNrMain = null;
			}

			// Statt NULL einen Leerstring zurückgeben.
			if (ArtNr == null)
			{ ArtNr = string.Empty; }
			if (ArtNrMain == null)
			{ ArtNrMain = string.Empty; }
		}


		/// <summary>
		/// konvertiert Wert nach Standardregeln (Werte in Startskript)
		/// </summary>
		/// <param name="FilterValue"></param>
		/// <returns></returns>
		private object GetValue(string FilterValue)
		{
			// Standardwerte
			switch (FilterValue.ToLower())
			{
				case "lastexecutiondate":
					return this.Trigger.LastExecution;

				case "maxdate":
					return DateTime.MaxValue;

				case "nowdate":
					return DateTime.Now.Date;

				default:
					// Keywords match case-insensitively. "nowdate+3" gives today plus 3 days and
					// "nowdate-2" gives today minus 2; "+" is tested first. A "nowdate" prefix
					// with neither sign falls through and the text is returned as it is.
					if (FilterValue.StartsWithIgnoreCase("nowdate"))
					{
						if (FilterValue.Contains("+"))
						{
							string[] Values = FilterValue.Split("+");
							return DateTime.Now.Date.AddDays(Values[1].GetInteger());
						}

						if (FilterValue.Contains("-"))
						{
							string[] Values = FilterValue.Split("-");
							return DateTime.Now.Date.AddDays(-1 * Values[1].GetInteger());
						}
					}
					break;
			}

			// Anything not recognized goes back unchanged as a string, so SetRange receives the
			// raw filter text.
			return FilterValue;
		}
	}
}
