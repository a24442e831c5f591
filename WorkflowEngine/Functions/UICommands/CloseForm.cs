/*
 * Asks the hosting form to close by raising a "CloseForm" UI command. The one optional argument is
 * turned into a string and sent as the command's data, and the function returns true once the
 * command has been raised.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for CloseForm.
	/// </summary>
	public class CloseForm : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "CloseForm";	}
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean;}
		}

		public string[] Overloads
		{
			get { return new string[] { "CloseForm()", "CloseForm(Parameter)" }; }
		}

		public string Description
		{
			get { return "Dieser Befehl schliesst das aktuelle Fenster. Funktioniert nur in WorkForm und MobileForm."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0145; }
		}

		public CloseForm()
		{
			SetMinMaxParameterCount(0, 1);
		}

		public object Execute(object[] Parameter)
		{
			// PArameter pruefen
			CheckParameterCount(Parameter);

			// Funktion ausführen
			string messageBoxValue = Parameter.Length==0 ? string.Empty : Parameter[0].ToString();
			// With no argument the data is an empty string rather than null. With one argument,
			// for example 42, the data becomes "42" through ToString.
			this.SendUICommand(this, new WorkFormUICommandEventArgs("CloseForm", messageBoxValue));
			return true;
		}
		#endregion
	}
}
