/*
 * Sorts a data grid through the UI. Grid, column index and the "asc"/"desc" direction are passed
 * unchanged as the payload of the "datagridsort" command.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridSort : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridSort"; }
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
				return new string[] { "DataGridSort(DataGrid, ColumnIndex, \"asc/desc\")" };
			}
		}

		public string Description => "Sortiert die Daten nach der angegebenen Spalte.";

		public DateTime ValidDate => dateV0144b;
		#endregion
		public DataGridSort() : base()
        {
            SetMinMaxParameterCount(3, 3);
        }

        public object Execute(object[] Parameter)
        {
            // The count check makes sure all three positions exist before the array is handed
            // over.
            CheckParameterCount(Parameter);
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("datagridsort", Parameter);
            SendUICommand(this, e);
            return true;
        }
    }
}
