/*
 * Copies all rows of the second DataTable into the first, modifying the first in place. Any source
 * column missing from the destination (matched by name) is first added with the source column's
 * type. Each source row then becomes a new destination row. The call returns true, and throws if
 * either argument is not a DataTable.
 */
using System;
using System.Data;
using System.Linq;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    class DataTableMerge : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableMerge";

        public VarType ReturnType => VarType.Boolean;

        public string[] Overloads => new string[]
        {
            "DataTableMerge(DataTable1, DataTable2)",
        };

        public string Description => "Vereint zwei DataTable in eines. Alle Daten von DataTable2 werden in DataTable1 kopiert. Nicht vorhandene Spalten werden hinzugefügt";

        public DateTime ValidDate => dateV0173;

        public DataTableMerge()
            : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var tableDest = Parameter[0] as DataTable;
            if (tableDest == null)
            {
                throw new Exception("DataTable1 nicht vorhanden oder ungültiger Datentyp.");
            }

            var tableSource = Parameter[1] as DataTable;
            if (tableSource == null)
            {
                throw new Exception("DataTable2 nicht vorhanden oder ungültiger Datentyp.");
            }

            // Columns are matched by name only, so an existing destination column keeps its own
            // type, and copied values must convert to it.
            foreach (DataColumn column in tableSource.Columns)
            {
                if (!tableDest.Columns.Contains(column.ColumnName))
                {
                    tableDest.Columns.Add(column.ColumnName, column.DataType);
                }
            }

            foreach (DataRow rowSource in tableSource.Rows)
            {
                // Destination-only columns take their default in the new row, DBNull unless a
                // DefaultValue is set.
                var rowDest = tableDest.NewRow();

                foreach (DataColumn column in tableSource.Columns)
                {
                    rowDest[column.ColumnName] = rowSource[column.ColumnName];
                }
                // Rows are always appended, never matched against existing rows, so merging the
                // same source twice duplicates its rows.
                tableDest.Rows.Add(rowDest);
            }

            return true;
        }
    }
}
