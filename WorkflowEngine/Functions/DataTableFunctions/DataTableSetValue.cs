/*
 * Writes one value into a DataTable cell chosen by column name and row index, then returns true.
 * Unlike DataTableGetValue, an index outside the table is not checked here, so the row indexer's
 * exception reaches the caller.
 */
using System;
using System.Data;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableSetValue : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableSetValue";

        public VarType ReturnType => VarType.Boolean;

        public string[] Overloads => new string[]
        {
            "DataTableSetValue(DataTable, \"ColumnName\", RowIndex, Value)"
        };

        public string Description => "Schreibt einen Wert in eine Zelle im DataTable";

        public DateTime ValidDate => dateV0153;

        public DataTableSetValue()
            : base()
        {
            AddPossibleParameterCount(4);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var table = Parameter[0] as DataTable;
            if (table == null)
            {
                throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
            }

            var columnName = GetString(Parameter[1]);
            var idx = GetInteger(Parameter[2]);
            var value = Parameter[3];
            // A null value becomes DBNull.Value, which is how DataRow cells represent a missing
            // value.
            if (value == null)
            {
                value = System.DBNull.Value;
            }

            // The assignment is checked against the column: a value that cannot be converted to
            // the column type throws, and so does a string longer than a set MaxLength.
            table.Rows[idx][columnName] = value;

            return true;
        }
    }
}
