/*
 * Selects an entry in a combo box by raising a "comboboxsetselectedindex" UI command with the
 * control and index array unchanged. The index is not converted here; interpreting it is left to
 * the receiver of the command, and the function returns true once sent.
 */
using System;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Summary description for ComboBoxSetSelectedIndex
	/// </summary>
	public class ComboBoxSetSelectedIndex : BaseFunction, IWorkflowFunction
	{
		#region IWorkflowFunction Members

		public string FunctionName
		{
			get { return "ComboBoxSetSelectedIndex"; }
		}

		public override bool IsUICommand { get { return true; } }

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "ComboBoxSetSelectedIndex(Control, Index)" } ; }
		}

		public string Description
		{
			get { return "Wählt ein Element in der Auswahlliste einer ComboBox an."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0140; }
		}

		public ComboBoxSetSelectedIndex()
		{
			SetMinMaxParameterCount(2, 2);
		}

		public object Execute(object[] Parameter)
		// Funktion ausführen
		{
			CheckParameterCount(Parameter);

			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("comboboxsetselectedindex", Parameter);
			SendUICommand(this, e);
			return true;
		}
		#endregion
	}
}
