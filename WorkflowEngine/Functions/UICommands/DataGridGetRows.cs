/*
 * Asks the UI for the number of rows in a data grid. The grid argument is sent as payload, and the
 * count comes back through the Data property of the same args object.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridGetRows : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "DataGridGetRows"; }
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
			get { return new string[] { "DataGridGetRows(DataGrid)" }; }
		}

		public string Description => "Gibt die Anzahl Zeilen eines DataGrid zurück.";

		public DateTime ValidDate => dateV0143;
		#endregion

		public DataGridGetRows() : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("datagridgetrows", Parameter);
            SendUICommand(this, e);

            // GetInteger converts whatever the receiver wrote into Data, and the value is not
            // checked further here.
            return GetInteger(e.Data);
        }
    }
}
