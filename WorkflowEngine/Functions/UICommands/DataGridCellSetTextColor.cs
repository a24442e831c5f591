/*
 * Asks the UI to set the text colour of one data grid cell. The four arguments are passed
 * unchanged, as one array, under a fixed command name.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridCellSetTextColor : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridCellSetTextColor"; }
		}

		public override bool IsUICommand
		{
			get { return true; }
		}

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get
			{
				return new string[]
				{
					"DataGridCellSetTextColor(DataGrid, RowIndex, ColumnIndex, Color)"
				};
			}
		}

		public string Description => "Setzt die Textfarbe einer Zelle im DataGrid.";

		public DateTime ValidDate => dateV0162;
		#endregion

		public DataGridCellSetTextColor() : base()
        {
            // Exactly four arguments are allowed: grid, row index, column index and colour.
            SetMinMaxParameterCount(4, 4);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The command string is fixed and carries no grid name. The receiver must take grid,
            // row, column and colour from positions 0 to 3 of the passed array.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("DataGridCellSetTextColor", Parameter);
            SendUICommand(this, e);
            return true;
        }
    }
}
