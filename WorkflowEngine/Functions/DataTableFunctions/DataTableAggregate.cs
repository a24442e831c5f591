/*
 * Computes a single aggregate over one column of a DataTable. Non-null cell values are first
 * gathered into a list. The lowercased function name then selects min, max, sum, average or count
 * over that list. An unknown name throws only after the values have been collected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableAggregate : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableAggregate";

        public VarType ReturnType => VarType.Unknown;

        public string[] Overloads => new string[]
        {
            "DataTableAggregate(DataTable, \"ColumnName\", \"Min|Max|Sum|Avg|Count\")"
        };

        public string Description => "Berechnet eine der Aggregatfunktionen für die angegebene Spalte und gibt das Resultat zurück.";

        public DateTime ValidDate => dateV0153;

        public DataTableAggregate()
            : base()
        {
            SetMinMaxParameterCount(3, 3);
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
            var aggregateFunction = GetString(Parameter[2]).ToLower();

            // IsNull skips DBNull cells, so only filled cells take part. For cells 5, null and 7,
            // count gives 2, sum gives 12 and avg gives 6.
            var columnData = new System.Collections.Generic.List<object>(table.Rows.Count);
            foreach(DataRow row in table.Rows)
            {
                if (!row.IsNull(columnName))
                {
                    columnData.Add(row[columnName]);
                }
            }

            switch (aggregateFunction)
            {
                case "min":
                    // Min and Max compare the boxed values with the default comparer, so all
                    // values in the column must be mutually comparable. On an empty list they
                    // return null, sum returns 0, count returns 0, and avg throws.
                    return columnData.Min();

                case "max":
                    return columnData.Max();

                case "sum":
                    // Each value goes through GetDecimal, so sum and avg return a decimal whatever
                    // the column type.
                    return columnData.Sum(x => GetDecimal(x));

                case "avg":
                    return columnData.Average(x => GetDecimal(x));

                case "count":
                    return columnData.Count;
            }

            throw new Exception($"Ungültige Aggregatfunktion: {aggregateFunction}");
        }
    }
}
