/*
 * Removes one entry from a combo box by raising a "comboboxremoveitem" UI command. The command
 * carries the control and the index exactly as passed, without converting them here, and the
 * function returns true after sending.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ComboBoxRemoveItem
	/// </summary>
	public class ComboBoxRemoveItem : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ComboBoxRemoveItem"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ComboBoxRemoveItem(Control, Index)" } ; }
		}

		public string Description
		{
			get { return "Entfernt ein Elemente aus einer ComboBox."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0140; }
		}

		public ComboBoxRemoveItem()
		{
			SetMinMaxParameterCount(2, 2);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);

			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("comboboxremoveitem", Parameter);
			SendUICommand(this, e);
			return true;
		}
		#endregion
	}
}
