/*
 * Changes a control's height by raising "ControlSetHeight(name)" with the new height as data. Both
 * arguments are normalised first, GetString for the name and GetInteger for the value, so the form
 * receives an int.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlSetHeight.
	/// </summary>
	public class ControlSetHeight : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlSetHeight"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlSetHeight(Control, Wert)" }; }
		}

		public string Description
		{
			get { return "Setzt die Höhe des Controls neu"; }
		}

		public DateTime ValidDate
		{
			get { return dateV0155b; }
		}

		public ControlSetHeight()
		{
			SetMinMaxParameterCount(2, 2);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);
			string controlName = GetString(Parameter[0]);
			int value = GetInteger(Parameter[1]);

			string command = string.Format("ControlSetHeight({0})", controlName);
			// Example: ("pnlInfo", 120) raises "ControlSetHeight(pnlInfo)" with the data 120.
			this.SendUICommand(this, new WorkFormUICommandEventArgs(command, value));
			return true;
		}
		#endregion
	}
}
