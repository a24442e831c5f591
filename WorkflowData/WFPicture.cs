namespace WorkflowData
{
	public class WFPicture : WorkFormData
	{
		public PictureControlType PictureControlType { get; set; }

		/// <summary>
		/// Filename des Pictures
		/// </summary>
		public string ImageFile { get; set; }

		/// <summary>
		/// Soll sich das Picture auto size selber anpassen
		/// </summary>
		public bool AutoSize { get; set; }

		/// <summary>
		/// Execute wenn das Bild angeklickt wird
		/// </summary>
		public string Command { get; set; }

		/// <summary>
		/// Layout für das Bild z.B. zentriert, kacheln ...
		/// </summary>
		public ImageLayoutEnum ImageLayout { get; set; }

		/// <summary>
		/// Border um das Bild
		/// </summary>
		public BorderStyle BorderStyle { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFPicture() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.Picture;
			// The property has the same name as its type, so the enum is qualified with the
			// namespace to make the reference unambiguous.
			this.PictureControlType = WorkflowData.PictureControlType.Image;
			this.ImageFile = "";
			this.AutoSize = false;
			this.ImageLayout = ImageLayoutEnum.Center;
			// ImageFile and Command start as empty strings. BorderStyle is not set and keeps its
			// enum default.
			this.Command = "";
		}
	}
}
