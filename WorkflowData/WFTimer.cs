namespace WorkflowData
{
	/// <summary>
	/// Allows timer functionality in the workflow
	/// </summary>
	public class WFTimer : WorkFormData
	{
		/// <summary>
		/// Script das aufgerufen werden soll, wenn der Timer einmal abgelaufen ist. 
		/// </summary>
		public string Command { get; set; }

		/// <summary>
		/// Zeitdauer in Millisekunden bis der Timer abläuft. Standard = 1 Sekunde daher 1000 ms. 
		/// </summary>
		public int Interval { get; set; }

		/// <summary>
		/// Legt fest, ob der Timer läuft
		/// </summary>
		public bool Active { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFTimer() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.Timer;
			this.Command = string.Empty;
			// Interval is in milliseconds, so 1000 gives one second. The timer starts inactive.
			this.Interval = 1000;
			this.Active = false;
		}

	}
}
