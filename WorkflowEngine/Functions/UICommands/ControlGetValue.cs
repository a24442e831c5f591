/*
 * Reads the value of a named control by raising "ControlGetValue(name)" with null data and
 * returning e.Data as it is. ReturnType is Unknown because no conversion to a fixed type happens
 * here. The workflow therefore receives whatever object the form stored during the call.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGetValue
	/// </summary>
	public class ControlGetValue : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGetValue"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Unknown; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlGetValue(ControlName)" } ; }
		}

		public string Description
		{
			get { return "Liest den Wert aus einem Control (CheckBox oder DateTimePicker) und gibt diesen zurück."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0133; }
		}

		public ControlGetValue()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			// Example: for Parameter[0] = "chkActive" the command text is
			// "ControlGetValue(chkActive)".
			string controlName = Parameter[0].ToString();
			WorkFormUICommandEventArgs e =
				new WorkFormUICommandEventArgs(string.Format("ControlGetValue({0})", controlName), null);
			SendUICommand(this, e);
			return e.Data;
		}
		#endregion
	}
}
