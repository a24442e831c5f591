/*
 * Sets the background colour of a control by raising "ControlSetBackgroundColor(control)" with the
 * colour as text. Both arguments become strings: the control through string.Format and the colour
 * through ToString. No colour parsing happens here.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlSetBackgroundColor.
	/// </summary>
	public class ControlSetBackgroundColor : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlSetBackgroundColor";	}
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean;}
		}

		public string[] Overloads
		{
			get { return new string[] {"ControlSetBackgroundColor(Control, \"Color\")"}; }
		}

		public string Description
		{
			get { return "Setzt die Hintergrundfarbei eines Controls."; }
		}

		public DateTime ValidDate
		{
			get {return dateDefault;}
		}

		public ControlSetBackgroundColor()
		{
			SetMinMaxParameterCount(2,2);
		}

		public object Execute(object[] Parameter)
		{
			// Parameter prüfen
			CheckParameterCount(Parameter);

			// Funktion ausführen
			string controlName = string.Format("ControlSetBackgroundColor({0})", Parameter[0]);
			// Example: ("txtName", "Red") raises "ControlSetBackgroundColor(txtName)" with the
			// data "Red".
			this.SendUICommand(this, new WorkFormUICommandEventArgs(controlName, Parameter[1].ToString()));
			return true;
		}
		#endregion
	}
}
