/*
 * Reads the X position of a named control by raising a UI command whose text embeds the control
 * name, with null data. The position is read back from the same event arguments after sending and
 * converted to an integer with GetInteger.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGetLocationX.
	/// </summary>
	public class ControlGetLocationX : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGetLocationX"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Integer; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlGetLocationX(ControlName)" }; }
		}

		public string Description
		{
			get { return "Gibt die X Position eines Controls zurück."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0155b; }
		}

		public ControlGetLocationX()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			// Example: for Parameter[0] = "btnOk" the command text is
			// "ControlGetLocationX(btnOk)". The returned value is whatever e.Data holds once
			// SendUICommand has returned.
			string controlName = Parameter[0].ToString();
			WorkFormUICommandEventArgs e =
				new WorkFormUICommandEventArgs(string.Format("ControlGetLocationX({0})", controlName), null);
			SendUICommand(this, e);
			return GetInteger(e.Data);
		}
		#endregion
	}
}
