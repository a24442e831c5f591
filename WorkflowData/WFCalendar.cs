using System;

namespace WorkflowData
{
	public class WFCalendar : WorkFormData
	{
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
		public WFCalendar() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.Calendar;
			this.ShowToday = true;
			this.ShowWeekNumbers = false;
			// Value is set when the control is constructed, so a new calendar defaults to the
			// current local date and time.
			this.Value = DateTime.Now;
		}
	}
}
