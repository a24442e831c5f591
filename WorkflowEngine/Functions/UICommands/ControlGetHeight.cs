/*
 * Reads the height of a named control by raising a UI command whose text embeds the control name
 * and whose data starts as null. The answer is read back from e.Data once the command has been
 * sent, and it is converted with GetInteger.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGetHeight.
	/// </summary>
	public class ControlGetHeight : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGetHeight"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Integer; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlGetHeight(ControlName)" }; }
		}

		public string Description
		{
			get { return "Gibt die Höhe eines Controls zurück."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0155b; }
		}

		public ControlGetHeight()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			// Example: for Parameter[0] = "pnlHeader" the command text is
			// "ControlGetHeight(pnlHeader)". The height has to be written into e.Data of this same
			// object while SendUICommand runs.
			string controlName = Parameter[0].ToString();
			WorkFormUICommandEventArgs e =
				new WorkFormUICommandEventArgs(string.Format("ControlGetHeight({0})", controlName), null);
			SendUICommand(this, e);
			return GetInteger(e.Data);
		}
		#endregion
	}
}
