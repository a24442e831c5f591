/*
 * Reads the index of the selected data grid row through a UI command. The grid argument goes out
 * as payload, and the index is read back from the args once SendUICommand returns. The receiver
 * must therefore fill Data before it returns.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridGetSelectedIndex : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridGetSelectedIndex"; }
		}

		public override bool IsUICommand
		{
			get { return true; }
		}
		
		public VarType ReturnType
		{
			get { return VarType.Integer; }
		}
		
		public string[] Overloads
		{
			get { return new string[] { "DataGridGetSelectedIndex(DataGrid)" }; }
		}

		public string Description
		{
			get { return "Gibt den Index der selektierten Datenzeile zurück."; }
		}

		public DateTime ValidDate
		{
			get { return dateV0140; }
		}
		#endregion

		public DataGridGetSelectedIndex() : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("datagridgetselectedindex", Parameter);
            SendUICommand(this, e);
            // GetInteger turns the reply in Data into the integer result.
            return GetInteger(e.Data);
        }
    }
}
