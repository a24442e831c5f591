/*
 * Returns the number of rows in the DataTable given as the only argument, and throws when that
 * argument is not a DataTable.
 */
using System;
using System.Data;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableRowCount : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableRowCount";

        public VarType ReturnType => VarType.Unknown;

        public string[] Overloads => new string[]
        {
            "DataTableRowCount(DataTable)",
        };

        public string Description => "Gibt Anzahl Zeilen einer DataTable";

        public DateTime ValidDate => dateV0153;

        public DataTableRowCount()
            : base()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var table = Parameter[0] as DataTable;
            if (table == null)
            {
                throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
            }

            // Rows removed with DataTableDeleteRow are no longer in the collection, so they are
            // not counted.
            return table.Rows.Count;
        }
    }
}
