/*
 * Asks the UI to set the background colour of a data grid row. All three arguments are passed
 * unchanged as the payload of a fixed command string.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridRowSetBackgroundColor : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridRowSetBackgroundColor"; }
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
					"DataGridRowSetBackgroundColor(DataGrid, RowIndex, Color)",
					"DataGridRowSetBackgroundColor(DataGrid, \"default\", Color)",
					"DataGridRowSetBackgroundColor(DataGrid, \"alternating\", Color)"
				};
			}
		}

		public string Description => "Setzt die Hintergundfarbe einer Zeile im DataGrid.";

		public DateTime ValidDate => dateV0162;
        #endregion

        public DataGridRowSetBackgroundColor() : base()
        {
            // Exactly three arguments are allowed: grid, row selector and colour.
            SetMinMaxParameterCount(3, 3);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The second argument is not converted, so it can reach the receiver as a row index or
            // as one of the keywords "default" or "alternating" listed in Overloads. Telling these
            // apart is left to the receiver.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("DataGridRowSetBackgroundColor", Parameter);
            SendUICommand(this, e);
            return true;
        }
    }
}
