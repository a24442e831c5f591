/*
 * Reads the width of a named control by raising a UI command whose text embeds the control name,
 * with null data. The width is read back from e.Data after sending and converted with GetInteger.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGetWidth.
	/// </summary>
	public class ControlGetWidth : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGetWidth"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Integer; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ControlGetWidth(ControlName)" }; }
		}

		public string Description
		{
			get { return "Gibt die Breite eines Controls zurück."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0155b; }
		}

		public ControlGetWidth()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			// Example: for Parameter[0] = "txtName" the command text is
			// "ControlGetWidth(txtName)". The width has to be set on this same event arguments
			// object during the call.
			string controlName = Parameter[0].ToString();
			WorkFormUICommandEventArgs e =
				new WorkFormUICommandEventArgs(string.Format("ControlGetWidth({0})", controlName), null);
			SendUICommand(this, e);
			return GetInteger(e.Data);
		}
		#endregion
	}
}
