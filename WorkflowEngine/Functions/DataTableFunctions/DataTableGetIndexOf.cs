/*
 * Finds the position in a DataTable of the first row that matches a filter expression, in the
 * order given by the optional sort. The function returns -1 when nothing matches. Otherwise it
 * returns an index that DataTableGetValue, DataTableSetValue or DataTableDeleteRow can use.
 */
using System;
using System.Data;
using System.Linq;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableGetIndexOf : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableGetIndexOf";

        public VarType ReturnType => VarType.Integer;

        public string[] Overloads => new string[]
        {
            "DataTableGetIndexOf(DataTable, \"Filter\")",
            "DataTableGetIndexOf(DataTable, \"Filter\", \"Sort\")",
        };

        public string Description => "Gibt den index der ersten Zeile zurück, auf die der Filter zutrifft";

        public DateTime ValidDate => dateV0153;

        public DataTableGetIndexOf()
            : base()
        {
            SetMinMaxParameterCount(2, 3);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var sourceTable = Parameter[0] as DataTable;
            if (sourceTable == null)
            {
                throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
            }

            var filter = GetString(Parameter[1]);
            var sort = string.Empty;
            if (Parameter.Length > 2)
            {
                sort = GetString(Parameter[2]);
            }

            // With a sort, "first" means first in sorted order. For filter "Qty > 0" and sort "Qty
            // DESC", the result is the index of the matching row with the largest Qty, wherever
            // that row sits in the table.
            var rows = sourceTable.Select(filter, sort);
            if (rows.Length == 0)
            {
                return -1;
            }

            // IndexOf maps the selected row back to its position in Rows, which is the index the
            // other row functions expect.
            return sourceTable.Rows.IndexOf(rows[0]);
        }
    }
}
