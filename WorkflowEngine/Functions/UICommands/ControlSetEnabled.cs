/*
 * Enables or disables one named control by raising "ControlSetEnabled(name)" with a boolean as
 * data. The second argument is converted by GetBoolean before sending, so the form receives a bool
 * rather than the raw script value. The function returns true once the command is sent.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlSetEnabled.
	/// </summary>
	class ControlSetEnabled : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlSetEnabled"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlSetEnabled(ControlName, Enabled)" }; }
		}

		public string Description
		{
			get { return "Legt fest, ob ein Control editierbar ist oder nicht"; }
		}

		public DateTime ValidDate
		{
			get { return dateV0175; }
		}

		public ControlSetEnabled()
		{
			SetMinMaxParameterCount(2, 2);
		}

		#endregion

		public object Execute(object[] Parameter)
		{
			// Parameter prüfen
			CheckParameterCount(Parameter);
			string controlName = Parameter[0].ToString();
			bool isEnabled = GetBoolean(Parameter[1]);
			// Example: ("txtName", flag) raises "ControlSetEnabled(txtName)" carrying
			// GetBoolean(flag) as data.
			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(string.Format("ControlSetEnabled({0})", controlName), isEnabled);
			SendUICommand(this, e);

			// Funktion ausführen
			return true;
		}
	}
}
