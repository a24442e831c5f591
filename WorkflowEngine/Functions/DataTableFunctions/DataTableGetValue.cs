/*
 * Reads one cell of a DataTable by column name and row index. An index out of range yields an
 * empty string instead of an error, so a script can read past the last row safely. An unknown
 * column name still throws.
 */
using System;
using System.Data;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableGetValue : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableGetValue";

        public VarType ReturnType => VarType.Unknown;

        public string[] Overloads => new string[]
        {
            "DataTableGetValue(DataTable, \"ColumnName\", RowIndex)"
        };

        public string Description => "Gibt den Wert aus einer DataTable Zelle zurück.";

        public DateTime ValidDate => dateV0153;

        public DataTableGetValue()
            : base()
        {
            AddPossibleParameterCount(3);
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

            // For a table with 3 rows, indexes 0 to 2 read the cell, while -1 or 3 return "".
            if (idx >= 0 && table.Rows.Count > idx)
            {
                // An empty cell comes back as DBNull, not as an empty string.
                return table.Rows[idx][columnName];
            }

            return string.Empty;
        }
    }
}
