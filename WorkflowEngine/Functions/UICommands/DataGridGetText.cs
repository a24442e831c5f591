/*
 * Reads the text of one data grid cell through the UI. The grid name goes into the command string,
 * and row and column are packed into a two-element int array as payload. The cell content is then
 * read back from the args' Data.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridGetText : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridGetText"; }
		}

		public override bool IsUICommand
		{
			get { return true; }
		}
		
		public VarType ReturnType
		{
			get { return VarType.String; }
		}
		
		public string[] Overloads
		{
			get { return new string[] { "DataGridGetText(Control, RowIndex, ColumnIndex)" }; }
		}

		public string Description => "Liest den Inhalt einer bestimmten Zelle in einem Datagrid aus.";

		public DateTime ValidDate => dateV0129;
		#endregion

		public DataGridGetText() : base()
        {
            SetMinMaxParameterCount(3, 3);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string controlName = Parameter[0].ToString();
            // Index 0 holds the row and index 1 the column. For example,
            // DataGridGetText("dgOrders", 2, 5) sends "DataGridGetText(dgOrders)" with {2, 5}.
            int[] cell = new int[2];
            cell[0] = GetInteger(Parameter[1]);           // Row
            cell[1] = GetInteger(Parameter[2]);           // Column

            string commandString = @"DataGridGetText(" + controlName + ")";
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(commandString, cell);
            SendUICommand(this, e);

            // GetString converts the reply into the string result.
            return GetString(e.Data);
        }
    }
}
