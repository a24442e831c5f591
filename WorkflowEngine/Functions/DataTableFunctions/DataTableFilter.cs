/*
 * Returns a new DataTable holding copies of the rows that match a DataTable.Select filter
 * expression, optionally sorted. The source table is left unchanged. The copy keeps the table name
 * and the column names and types, but no other schema details.
 */
using System;
using System.Data;
using System.Linq;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableFilter : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableFilter";

        public VarType ReturnType => VarType.DataTable;

        public string[] Overloads => new string[]
        {
            "DataTableFilter(DataTable, \"Filter\")",
            "DataTableFilter(DataTable, \"Filter\", \"Sort\")",
        };

        public string Description => "Filtert ein DataTable und gibt das Resultat als neues DataTable zurück";

        public DateTime ValidDate => dateV0153;

        public DataTableFilter()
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
            // Without a third argument the sort stays empty, and Select returns rows in its
            // default order.
            if (Parameter.Length > 2)
            {
                sort = GetString(Parameter[2]);
            }

            // The filter uses DataTable expression syntax, and an invalid expression throws here.
            // An empty filter selects all rows.
            var rows = sourceTable.Select(filter, sort);
            var destTable = new DataTable(sourceTable.TableName);
            foreach (DataColumn col in sourceTable.Columns)
            {
                // Only name and type are copied. Defaults, MaxLength, constraints and extended
                // properties (such as those set by DataTableAddColumn) are not carried over.
                destTable.Columns.Add(col.ColumnName, col.DataType);
            }

            foreach (DataRow row in rows)
            {
                // ImportRow copies each row's values into destTable, matching columns by name.
                destTable.ImportRow(row);
            }

            return destTable;
        }
    }
}
