/*
 * Empties the item list of a combo box by raising a lower-case "comboboxclear" UI command whose
 * data is the parameter array holding just the control. The function returns true once the command
 * has been raised, whatever the form does with it.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ComboBoxClear
	/// </summary>
	public class ComboBoxClear : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ComboBoxClear"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ComboBoxClear(Control)" } ; }
		}

		public string Description
		{
			get { return "Lehrt die Auswahlliste einer ComboBox."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0140; }
		}

		public ComboBoxClear()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);

			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("comboboxclear", Parameter);
			SendUICommand(this, e);
			return true;
		}
		#endregion
	}
}
