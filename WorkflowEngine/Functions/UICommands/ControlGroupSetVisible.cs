/*
 * Shows or hides a group of controls by raising "ControlGroupSetVisible(group)" as a UI command.
 * Neither form converts the visibility argument. Two arguments send Parameter[1] as it is, and
 * three send the whole array including the sub-group flag.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGroupSetVisible.
	/// </summary>
	public class ControlGroupSetVisible : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGroupSetVisible";	}
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean;}
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlGroupSetVisible(GroupName, true/false)", "ControlGroupSetVisible(GroupName, true/false, Untergruppen true/false)" }; }
		}

		public string Description
		{
			get { return "Blendet eine ganze Gruppe von Controls ein oder aus"; }
		}

		public DateTime ValidDate
		{
			get { return dateV0158; }
		}

		public ControlGroupSetVisible()
		{
			SetMinMaxParameterCount(2,3);
		}

		public object Execute(object[] Parameter)
		{
			// Parameter prüfen
			CheckParameterCount(Parameter);

			// Funktion ausführen
			string command = string.Format (
				"ControlGroupSetVisible({0})",
				Parameter[0]);
			// Example: ("grpExtra", false) sends false as data. ("grpExtra", false, true) sends
			// the array {"grpExtra", false, true}.
			if (Parameter.Length==2) {
				this.SendUICommand(this, new WorkFormUICommandEventArgs(command, Parameter[1]));
			} else {
				this.SendUICommand(this, new WorkFormUICommandEventArgs(command, Parameter));
			}
			return true;
		}
		#endregion
	}
}
