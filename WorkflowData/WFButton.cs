using System;
using BraroTro;

namespace WorkflowData
{
	public class WFButton : WorkFormData
	{

		/// <summary>
		/// Execute-String der beim Aufruf des Buttons ausgeführt wird
		/// </summary>
		public string Command { get; set; }

		/// <summary>
		/// Browsersteuerung wenn als Button geklickt wird
		/// </summary>
		public ButtonFunction Function { get; set; }

		/// <summary>
		/// Control welches angezeigt wird. Dimension ist TEXTURE_SIZE_DIP
		/// </summary>
		public string ImageControl { get; set; }

		private int _pictureCompression;

		/// <summary>
		/// PictureCompression als Wert zwischen 1 und 100
		/// </summary>
		public int PictureCompression
		{
			get
			{
				return _pictureCompression;
			}
			set
			{
				_pictureCompression = value;
				if (_pictureCompression > 100)
				{
					_pictureCompression = 100;
				}
				if (_pictureCompression < 1)
				{
					_pictureCompression = 1;
				}
			}
		}

		private int _pictureSize;

		/// <summary>
		/// PictureSize als Wert zwischen 1 und 100
		/// </summary>
		public int PictureSize
		{
			get
			{
				return _pictureSize;
			}
			set
			{
				_pictureSize = value;
				if (_pictureSize > 100)
				{
					_pictureSize = 100;
				}
				if (_pictureSize < 1)
				{
					_pictureSize = 1;
				}
			}
		}


		/// <summary>
		/// Maximales Seitenmaß (Höhe oder Breite), 0=unbegrenzt z.B. 800 für 800x600 oder 600x800
		/// </summary>
		public int PictureMaxWidthHeight { get; set; }

		/// <summary>
		/// ImageFile für den Desktop
		/// </summary>
		public string ImageFileDesktop { get; set; }

		/// <summary>
		/// ImageFile für Mobile
		/// </summary>
		public string ImageFileMobile { get; set; }

		/// <summary>
		/// ImageFile für das Web
		/// </summary>
		public string ImageFileWeb { get; set; }

		/// <summary>
		/// Where the image of the control should be placed
		/// </summary>
		public PictureLocation ImageLocation { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public WFButton() : base()
		{
			this.ControlType = WorkFormControlTypeEnum.Button;
			this.Command = "";
			this.Function = ButtonFunction.None;
			this.ImageControl = "";
			this.ImageFileDesktop = "";
			this.ImageFileMobile = "";
			this.ImageFileWeb = "";
			this.ImageLocation = PictureLocation.Center;
			this.PictureCompression = (int)80;
			this.PictureSize = (int)100;
			this.PictureMaxWidthHeight = 0;
		}

	}
}
