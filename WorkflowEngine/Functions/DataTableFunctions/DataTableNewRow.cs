/*
 * Appends one row to a DataTable and returns the new row's index. The row is either empty or
 * filled by column position from the remaining arguments.
 */
using System;
using System.Data;
using System.Linq;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableNewRow : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableNewRow";

        public VarType ReturnType => VarType.Boolean;

        public string[] Overloads => new string[]
        {
            "DataTableNewRow(DataTable)",
            "DataTableNewRow(DataTable, value1, value2, value3, ...)",
        };

        public string Description => "Fügt der DataTable einen neuen Datensatz hinzu und gibt den Index der neuen Zeile zurück";

        public DateTime ValidDate => dateV0153;

        public DataTableNewRow()
            : base()
        {
            // After the table argument, up to 99 values are accepted.
            SetMinMaxParameterCount(1, 100);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var table = Parameter[0] as DataTable;
            if (table == null)
            {
                throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
            }

            if (Parameter.Length > 1)
            {
                // Values fill columns in order. For columns Name and Qty, a call with "Pen" and 3
                // sets Name to "Pen" and Qty to 3. More values than columns throws, and fewer
                // values leave the remaining columns at their defaults.
                var values = Parameter.Skip(1).ToArray();
                table.Rows.Add(values);
            }
            else
            {
                var row = table.NewRow();
                // NewRow fills each column with its DefaultValue, for example "" in string columns
                // created by DataTableAddColumn.
                table.Rows.Add(row);
            }

            // The new row is always last, so its index is Count - 1.
            return table.Rows.Count - 1;
        }
    }
}
