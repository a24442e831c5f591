/*
 * Loads a picture from a file path or takes a Bitmap value, optionally rotates it, and hands it to
 * the UI with a control name and a maximum size. Execute reads the arguments and builds the image
 * inside a try block. It then rotates the image and raises one UI command. The command string
 * names the control, the payload is the image, and the size travels in the args' Tag.
 */
using System;
using System.Drawing;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class ControlSetPicture : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "ControlSetPicture"; }
		}

		public override bool IsUICommand
		{
			get { return true; }
		}

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get
			{
				return new string[]
				{
					"ControlSetPicture(ControlName, Picture)",
					"ControlSetPicture(ControlName, Filename)",
					"ControlSetPicture(ControlName, Filename, Rotate[0,90,180,270])",
					"ControlSetPicture(ControlName, Filename, Rotate[0,90,180,270], MaxSize)",
				};
			}
		}

		public string Description => "Dieser Befehl schliesst das aktuelle Fenster. Funktioniert nur in WorkForm und MobileForm.";

		public DateTime ValidDate => dateDefault;
		#endregion

		public ControlSetPicture() : base()
		{
			// Control name and picture are required. Rotation and maximum size are optional, as
			// the four overloads show.
			SetMinMaxParameterCount(2, 4);
		}

		public object Execute(object[] Parameter)
		{
			CheckParameterCount(Parameter);
			string controlName = GetString(Parameter[0]);
			Image img = null;
			// Missing optional arguments default to 0, which means no rotation and no size given.
			int rot = Parameter.Length > 2 ? GetInteger(Parameter[2]) : 0;
			int size = Parameter.Length > 3 ? GetInteger(Parameter[3]) : 0;

			try
			{
				// This is an exact type test. A string is taken as a file path, and only an object
				// whose runtime type is exactly Bitmap is taken as a picture. Anything else leaves
				// img null.
				if (Parameter[1].GetType() == typeof(String))
				{
					// GDI+ needs the source stream alive for as long as the Image exists. Copying
					// the file into memory lets the file handle close while the image keeps the
					// MemoryStream.
					MemoryStream m = new MemoryStream();
					using (FileStream fs = new FileStream(Parameter[1].ToString(), FileMode.Open, FileAccess.Read))
					{
						fs.CopyTo(m);
					}
					// Rewind after CopyTo, otherwise decoding would start at the end of the
					// stream.
					m.Position = 0;

					img = Image.FromStream(m);
					// Tag keeps the source path together with the image.
					img.Tag = Parameter[1].ToString();
				}

				else if (Parameter[1].GetType() == typeof(Bitmap))
				{
					img = (Image)Parameter[1];
				}
			}
			catch (Exception)
			{
			}

			// Only 90, 180 and 270 rotate, so any other value, e.g. 45, leaves the image as it is.
			// A missing file, undecodable data or a null picture argument throws inside the try.
			// That leaves img null, and the command is still sent below.
			if (img != null && rot > 0)
			{
				switch (rot)
				{
					case 90:
						img.RotateFlip(RotateFlipType.Rotate90FlipNone);
						break;

					case 180:
						img.RotateFlip(RotateFlipType.Rotate180FlipNone);
						break;

					case 270:
						img.RotateFlip(RotateFlipType.Rotate270FlipNone);
						break;
				}
			}

			string commandString = $"ControlSetPicture({controlName})";
			// The size goes in Tag, not in the command string. For example,
			// ControlSetPicture("imgLogo", "a.png", 90, 200) sends "ControlSetPicture(imgLogo)"
			// with the rotated image and Tag 200.
			SendUICommand(this, new WorkFormUICommandEventArgs(commandString, img) { Tag = size });
			return true;
		}
	}
}
