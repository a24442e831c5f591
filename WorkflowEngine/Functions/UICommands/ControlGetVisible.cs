/*
 * Reads whether a named control is visible by raising "ControlGetVisible(name)" with null data. It
 * returns e.Data unconverted, which is why ReturnType is Unknown rather than Boolean. The value is
 * whatever the form placed in e.Data during SendUICommand.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGetVisible.
	/// </summary>
	public class ControlGetVisible : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGetVisible"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Unknown; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlGetVisible(ControlName)" }; }
		}

		public string Description
		{
			get { return "Gibt die Sichtbarkeit eines Controls zurück"; }
		}

		public DateTime ValidDate
		{
			get { return dateV0133; }
		}

		public ControlGetVisible()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			// Example: for Parameter[0] = "grpExtra" the command text is
			// "ControlGetVisible(grpExtra)".
			string controlName = Parameter[0].ToString();
			WorkFormUICommandEventArgs e =
				new WorkFormUICommandEventArgs(string.Format("ControlGetVisible({0})", controlName), null);
			SendUICommand(this, e);
			return e.Data;
		}
		#endregion
	}
}
