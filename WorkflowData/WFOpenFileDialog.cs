namespace WorkflowData
{
	public class WFOpenFileDialog : WorkFormData
	{
		/// <summary>
		/// Filname des ausgewählten Files
		/// </summary>
		public string Filename { get; set; }

		/// <summary>
		/// Filter wie Default-Filter (.*)|*.* ... jpg|*.jpg
		/// </summary>
		public string Filter { get; set; }

		/// <summary>
		/// Directory bei Aufruf des Dialogs
		/// </summary>
		public string InitialDirectory { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFOpenFileDialog()
			: base()
		{
			this.ControlType = WorkFormControlTypeEnum.OpenFileDialog;
			// All three strings start empty, not null. An empty Filename means no file has been
			// chosen yet.
			this.Filename = string.Empty;
			this.Filter = string.Empty;
			this.InitialDirectory = string.Empty;
		}
	}
}
