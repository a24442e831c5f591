/*
 * Adds entries to a combo box on the hosting form by raising a lower-case "comboboxadditem" UI
 * command that carries the whole parameter array. The receiver gets the control, the item or
 * array, and the optional index exactly as passed, with no conversion here.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ComboBoxAddItem
	/// </summary>
	public class ComboBoxAddItem : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ComboBoxAddItem"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ComboBoxAddItem(Control, String)", "ComboBoxAddItem(Control, String, Index)", "ComboBoxAddItem(Control, Array)" } ; }
		}

		public string Description
		{
			get { return "Fügt Elemente einer ComboBox Auflistung hinzu."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0144b; }
		}

		public ComboBoxAddItem()
		{
			// Two arguments cover both the single-item form and the array form. A third argument
			// is the insert index.
			SetMinMaxParameterCount(2, 3);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);
			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("comboboxadditem", Parameter);
			SendUICommand(this, e);
			return true;
		}
		#endregion
	}
}
