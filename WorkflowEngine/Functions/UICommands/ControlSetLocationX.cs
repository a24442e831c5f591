/*
 * Moves a control horizontally by raising "ControlSetLocationX(name)" with the new X position as
 * data. The name goes through GetString and the position through GetInteger before sending, so the
 * form always receives an int. The function returns true after the command has been raised.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlSetLocationX.
	/// </summary>
	public class ControlSetLocationX : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlSetLocationX"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlSetLocationX(Control, Wert)" }; }
		}

		public string Description
		{
			get { return "Setzt die X Position des Controls neu"; }
		}

		public DateTime ValidDate
		{
			get { return dateV0155b; }
		}

		public ControlSetLocationX()
		{
			SetMinMaxParameterCount(2, 2);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);
			string controlName = GetString(Parameter[0]);
			int value = GetInteger(Parameter[1]);

			string command = string.Format("ControlSetLocationX({0})", controlName);
			// Example: ("btnOk", 40) raises "ControlSetLocationX(btnOk)" with the data 40.
			this.SendUICommand(this, new WorkFormUICommandEventArgs(command, value));
			return true;
		}
		#endregion
	}
}
