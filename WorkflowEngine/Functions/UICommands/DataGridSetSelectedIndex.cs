/*
 * Selects a data grid row through the UI by raising a command with the grid and index arguments as
 * payload. Nothing is read back, and true is returned.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridSetSelectedIndex : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridSetSelectedIndex"; }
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
			get { return new string[] { "DataGridSetSelectedIndex(DataGrid, Index)" }; }
		}

		public string Description => "Setzt die aktuelle Datenzeile in einem DataGrid.";

		public DateTime ValidDate => dateV0140;
		#endregion
		public DataGridSetSelectedIndex() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The arguments travel unconverted, so the index keeps the type the script gave it.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("DataGridSetSelectedIndex", Parameter);
            SendUICommand(this, e);

            return true;
        }
    }
}
