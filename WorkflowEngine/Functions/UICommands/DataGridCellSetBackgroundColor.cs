/*
 * Asks the UI to colour the background of one data grid cell. The argument array is passed whole
 * as payload, so the receiver reads grid, row index, column index and colour by position.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridCellSetBackgroundColor : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridCellSetBackgroundColor"; }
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
					"DataGridCellSetBackgroundColor(DataGrid, RowIndex, ColumnIndex, Color)"
				};
			}
		}

		public string Description => "Setzt die Hintergundfarbe einer Zelle im DataGrid.";

		public DateTime ValidDate => dateV0162;
		#endregion

		public DataGridCellSetBackgroundColor() : base()
        {
            // Exactly four arguments are allowed, in the order of the single overload.
            SetMinMaxParameterCount(4, 4);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The command string names no grid. Unlike the Control commands, the grid is only in
            // the payload, at index 0.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("DataGridCellSetBackgroundColor", Parameter);
            SendUICommand(this, e);
            return true;
        }
    }
}
