/*
 * Reads the selected index of a combo box by raising a "comboboxgetselectedindex" UI command with
 * the parameter array. It then reads the answer back from the same event arguments object.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ComboBoxGetSelectedIndex
	/// </summary>
	public class ComboBoxGetSelectedIndex : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ComboBoxGetSelectedIndex"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Integer; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ComboBoxGetSelectedIndex(Control)" } ; }
		}

		public string Description
		{
			get { return "Gibt den Index des selektierten Elements einer ComboBox zurück."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0140; }
		}

		public ComboBoxGetSelectedIndex()
		{
			SetMinMaxParameterCount(1, 1);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);

			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("comboboxgetselectedindex", Parameter);
			SendUICommand(this, e);
			// e.Data is read only after SendUICommand returns, so the index has to be stored in
			// this same event arguments object during that call. GetInteger turns it into the
			// declared Integer result.
			return GetInteger(e.Data);
		}
		#endregion
	}
}
