/*
 * Asks the UI to set the text colour of a data grid row. The three arguments are forwarded as one
 * array under a fixed command name, and true is returned.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridRowSetTextColor : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridRowSetTextColor"; }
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
					"DataGridRowSetTextColor(DataGrid, RowIndex, Color)",
					"DataGridRowSetTextColor(DataGrid, \"default\", Color)",
					"DataGridRowSetTextColor(DataGrid, \"alternating\", Color)"
				};
			}
		}

		public string Description => "Setzt die Textfarbe einer Zeile im DataGrid.";

		public DateTime ValidDate => dateV0162;
		#endregion

		public DataGridRowSetTextColor() : base()
        {
            // Exactly three arguments are allowed: grid, row selector and colour.
            SetMinMaxParameterCount(3, 3);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The row selector is passed as given, either a row index or "default" or
            // "alternating". The receiver decides which one applies.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("DataGridRowSetTextColor", Parameter);
            SendUICommand(this, e);
            return true;
        }
    }
}
