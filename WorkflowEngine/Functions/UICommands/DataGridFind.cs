/*
 * Searches a data grid column for a text through the UI and returns a row index. The raw arguments
 * travel as payload. After SendUICommand returns, the row index is taken from the Data of the same
 * args object.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class DataGridFind : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get { return "DataGridFind"; }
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
            get
            {
                return new string[] { "DataGridFind(DataGrid, ColIndex, SearchText, \"exact|left|right|part\")",
                        "DataGridFind(DataGrid, ColIndex, SearchText, \"exact|left|right|part\", StartRow)"};
            }
        }

        public string Description => "Sucht nach einem Text im DataGrid und gibt den Index der Zeile zurück.";

        public DateTime ValidDate => dateV0143;
		
		public DataGridFind() : base()
        {
            // Takes four or five arguments, the fifth being the optional start row.
            SetMinMaxParameterCount(4, 5);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The command name is written in lower case, unlike the colour commands.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("datagridfind", Parameter);
            SendUICommand(this, e);
            // The result is whatever the receiver stored in e.Data, converted by GetInteger.
            // Nothing here computes the index itself.
            return GetInteger(e.Data);
        }
    }
}
