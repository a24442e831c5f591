using System;

namespace WorkflowData
{
	public class WFDateTimePicker : WorkFormData
	{
		/// <summary>
		/// Anzeigeformat der Auswahl
		/// </summary>
		public DateTimeFormatEnum Format { get; set; }

		/// <summary>
		/// Custom Format, z.B dd.mm.yyyy hh:**:ss
		/// </summary>
		public string CustomFormat { get; set; }

		/// <summary>
		/// Fixer Wert der vorgegeben wird. 
		/// </summary>
		public DateTime Value { get; set; }

		/// <summary>
		/// Heute in der Auswahl anzeigen
		/// </summary>
		public bool ShowToday { get; set; }

		/// <summary>
		/// Wochennummer in der Anzeige einblenden
		/// </summary>
		public bool ShowWeekNumbers { get; set; }

		/// <summary>
		/// Constructor 
		/// </summary>
		public WFDateTimePicker() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.DateTimePicker;
			// CustomFormat starts empty. ShowToday and ShowWeekNumbers are not set here and stay
			// false, unlike WFCalendar, where ShowToday starts true.
			this.Format = DateTimeFormatEnum.Long;
			this.CustomFormat = string.Empty;
			// Value is the construction time, as in WFCalendar.
			this.Value = DateTime.Now;
		}
	}
}
