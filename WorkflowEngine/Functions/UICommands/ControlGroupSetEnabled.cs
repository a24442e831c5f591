/*
 * Enables or disables a whole group of controls by raising a "ControlGroupSetEnabled(group)" UI
 * command. With two arguments, the data is the enabled flag already converted by GetBoolean. With
 * a third argument, the sub-group option, the whole raw parameter array is sent instead, so the
 * form reads the flag from that array.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGroupSetEnabled
	/// </summary>
	class ControlGroupSetEnabled : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGroupSetEnabled"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlGroupSetEnabled(GroupName, Enabled)", "ControlGroupSetEnabled(GroupName, Enabled, Untergruppen)" }; }
		}

		public string Description
		{
			get { return "Legt für eine Gruppe fest, ob die Controls editierbar sind oder nicht"; }
		}

		public DateTime ValidDate
		{
			get { return dateV0175; }
		}

		public ControlGroupSetEnabled()
		{
			SetMinMaxParameterCount(2, 3);
		}

		#endregion

		public object Execute(object[] Parameter)
		{
			// Parameter prüfen
			CheckParameterCount(Parameter);
			string controlName = Parameter[0].ToString();
			bool isEnabled = GetBoolean(Parameter[1]);
			WorkFormUICommandEventArgs e;
			// Example: ("grpAddress", flag) sends GetBoolean(flag) as data. ("grpAddress", flag,
			// sub) sends the three-element array, in which flag is still unconverted.
			if (Parameter.Length == 2)
			{
				e = new WorkFormUICommandEventArgs(string.Format("ControlGroupSetEnabled({0})", controlName), isEnabled);
			}
			else
			{
				e = new WorkFormUICommandEventArgs(string.Format("ControlGroupSetEnabled({0})", controlName), Parameter);
			}
			SendUICommand(this, e);

			// Funktion ausführen
			return true;
		}
	}
}
