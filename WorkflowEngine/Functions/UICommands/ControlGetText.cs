/*
 * Reads the text of a named input control by raising "ControlGetText(name)" with null data, then
 * returns e.Data as a string.
 */
using System;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ControlGetText.
	/// </summary>
	public class ControlGetText : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ControlGetText";	}
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.String;}
		}

		public string[] Overloads
		{
			get { return new string[] {"ControlGetText(ControlName)"}; }
		}

		public string Description
		{
			get { return "Liest den Text aus einem Eingabefeld aus und gibt diesen als String zurück."; }
		}

		public DateTime ValidDate
		{
			get {return dateDefault;}
		}

		public ControlGetText()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		{
			string controlName = Parameter[0].ToString();
			WorkFormUICommandEventArgs e =
				new WorkFormUICommandEventArgs(string.Format("ControlGetText({0})", controlName), null);
			// The text must be placed in e.Data while SendUICommand runs, because it is read from
			// the same object right after the call. ToString then produces the declared String
			// result.
			SendUICommand(this, e);

			// Funktion ausführen
			return e.Data.ToString();
		}
		#endregion
	}
}
