/*
 * Groups the rows of a DataTable by one or more columns and returns a new table with one row per
 * distinct key. Each row holds the key columns plus one result column per aggregate expression,
 * such as "Sum(Amount)". Execute first builds the result schema. It then makes one pass over the
 * source rows: it builds a string key from the group columns, adds a result row the first time a
 * key appears, and hands every row to AggregateFunctions, which collects values per key. A second
 * pass over the result rows reduces each key's collected values to sum, average, count, min or
 * max. The helper key column remains in the returned table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableGroupBy : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableGroupBy";

        public VarType ReturnType => VarType.Unknown;

        public string[] Overloads => new string[]
        {
            "DataTableGroupBy(DataTable, \"Fields\")",
            "DataTableGroupBy(DataTable, \"Fields\", \"Sum(Field),Count(Field),Avg(Field),Min(Field),Max(Field)\")"
        };

        public string Description => "Gruppiert Datensätze nach den angegeben Feldern und führt die Aggregatfunktion(en) aus.";

        public DateTime ValidDate => dateV0169;

        public DataTableGroupBy()
            : base()
        {
            SetMinMaxParameterCount(2, 3);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var table = Parameter[0] as DataTable;
            if (table == null)
            {
                throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
            }

            // Field names are split on commas with no trimming, so each name must match a column
            // name exactly.
            var fields = GetString(Parameter[1]).Split(',');
            var aggregateFunctions = Parameter.Length > 2 ? GetString(Parameter[2]).Split(',') : null;

            var destTable = new DataTable();

            foreach (var field in fields)
            {
                // Group fields that are not columns of the source table get no result column.
                if (table.Columns.Contains(field))
                {
                    destTable.Columns.Add(field, table.Columns[field].DataType);
                }
            }

            var aggregate = new AggregateFunctions();
            if (aggregateFunctions != null)
            {
                foreach (var function in aggregateFunctions)
                {
                    // Each expression is split into field and function. For example, "Avg(Price)"
                    // gives field "Price" and FunctionTypeEnum.Avg. An expression whose field is
                    // not a source column is dropped without error.
                    var fieldName = FunctionGetFieldName(function);
                    var functionType = FunctionGetFuctionType(function);
                    if (table.Columns.Contains(fieldName))
                    {
                        Type dataType;
                        // Sum and Avg results are decimal and Count is int. Min and Max keep the
                        // source column type so the original values fit.
                        switch (functionType)
                        {
                            case FunctionTypeEnum.Sum:
                            case FunctionTypeEnum.Avg:
                                dataType = typeof(decimal);
                                break;

                            case FunctionTypeEnum.Count:
                                dataType = typeof(int);
                                break;

                            default:
                                dataType = table.Columns[fieldName].DataType;
                                break;
                        }

                        // The result column is named with the whole expression text. That same
                        // text is stored as ResultFieldName and used again in the second pass.
                        destTable.Columns.Add(function, dataType);
                        aggregate.AddFunction(function, fieldName, functionType, dataType);
                    }
                }
            }

            // This helper column holds each group's composite key string. It is used to find
            // existing groups with Select and to look up collected values later.
            destTable.Columns.Add("KeyValueXXXX", typeof(string));

            foreach (DataRow row in table.Rows)
            {
                // The key appends each group field's value followed by "|". Grouping by Region and
                // Year with values North and 2020 gives "North|2020|".
                var help = new System.Text.StringBuilder();
                foreach (var field in fields)
                {
                    if (row[field] == null)
                    {
                        help.Append("Null");
                    }
                    else
                    {
                        help.Append(row[field]);
                    }

                    help.Append("|");
                }

                // Single quotes are doubled so that a key containing one still works inside the
                // Select literal. For example, O'Neil| becomes 'O''Neil|'.
                var selectString = string.Format("{0} = '{1}'", "KeyValueXXXX", help.ToString().Replace("'", "''"));
                // For each source row, one Select over the result rows tests whether its key
                // already has a group.
                if (destTable.Select(selectString).Length == 0)
                {
                    var destRow = destTable.NewRow();
                    destRow["KeyValueXXXX"] = help.ToString();
                    foreach (var field in fields)
                    {
                        // The group columns are filled from the first row seen for each key. All
                        // rows of that group produce the same key text for these fields.
                        destRow[field] = row[field];
                    }

                    destTable.Rows.Add(destRow);
                }

                // Values are collected for every row, including the row that created the group.
                aggregate.TakeValues(help.ToString(), row);
            }

            foreach (DataRow destRow in destTable.Rows)
            {
                var keyValue = destRow["KeyValueXXXX"].ToString();

                foreach (var item in aggregate.Items)
                {
                    // A key has no entry for an aggregate when every row of the group was null in
                    // that field. In that case the result cell stays DBNull.
                    if (item.Values.ContainsKey(keyValue))
                    {
                        switch (item.Function)
                        {
                            case FunctionTypeEnum.Sum:
                                var sumValue = Convert.ToDecimal(0);
                                foreach (var value in item.Values[keyValue])
                                {
                                    var v = Convert.ToDecimal(value);
                                    sumValue += v;
                                }

                                destRow[item.ResultFieldName] = sumValue;
                                break;

                            case FunctionTypeEnum.Avg:
                                var avgValue = Convert.ToDecimal(0);
                                foreach (var value in item.Values[keyValue])
                                {
                                    var v = Convert.ToDecimal(value);
                                    avgValue += v;
                                }

                                // The divisor is the number of collected non-null values, not the
                                // number of rows. Values 10, null and 20 give 30 / 2 = 15.
                                destRow[item.ResultFieldName] = avgValue / item.Values[keyValue].Count;
                                break;

                            case FunctionTypeEnum.Count:
                                // Count counts the group's non-null values in the field, not its
                                // rows.
                                destRow[item.ResultFieldName] = item.Values[keyValue].Count;
                                break;

                            case FunctionTypeEnum.Min:
                                // Min and Max compare the boxed values with the default comparer,
                                // so the values must be of one comparable type. The winner is
                                // stored unchanged in a column of the source type.
                                var minValue = item.Values[keyValue].Min();
                                destRow[item.ResultFieldName] = minValue;
                                break;

                            case FunctionTypeEnum.Max:
                                var maxValue = item.Values[keyValue].Max();
                                destRow[item.ResultFieldName] = maxValue;
                                break;
                        }
                    }
                }
            }

            return destTable;
        }

        /// <summary>
        /// Returns the text between the first "(" and the first ")", so "Sum(Amount)" gives
        /// "Amount". If either bracket is missing, it throws.
        /// </summary>
        private string FunctionGetFieldName(string function)
        {
            var idxB = function.IndexOf("(");
            var idxE = function.IndexOf(")");

            if (idxB < 0 || idxE < 0)
            {
                throw new Exception("Ungültige Funktionsdefinition in DataTableGroupBy");
            }

            return function.Substring(idxB + 1, idxE - idxB - 1);
        }

        /// <summary>
        /// The text before the first "(" must equal one of the five names, ignoring case but not
        /// surrounding spaces. Anything else throws.
        /// </summary>
        private FunctionTypeEnum FunctionGetFuctionType(string function)
        {
            var idxB = function.IndexOf("(");

            if (idxB < 0)
            {
                throw new Exception("Ungültige Funktionsdefinition in DataTableGroupBy");
            }

            var fkt = function.Substring(0, idxB);
            switch (fkt.ToLower())
            {
                case "sum":
                    return FunctionTypeEnum.Sum;

                case "count":
                    return FunctionTypeEnum.Count;

                case "avg":
                    return FunctionTypeEnum.Avg;

                case "min":
                    return FunctionTypeEnum.Min;

                case "max":
                    return FunctionTypeEnum.Max;
            }

            throw new Exception($"Ungültige Aggregatfunktion: {fkt}");
        }

        private enum FunctionTypeEnum
        {
            Sum,
            Count,
            Avg,
            Min,
            Max
        }

        /// <summary>
        /// Holds one AggregateFuctionItem per aggregate expression, in the order they were added,
        /// and collects source values into them per group key.
        /// </summary>
        private class AggregateFunctions
        {
            public List<AggregateFuctionItem> Items { get; set; }

            public AggregateFunctions()
            {
                Items = new List<AggregateFuctionItem>();
            }

            public void AddFunction(string resultFieldName, string fieldName, FunctionTypeEnum function, Type dataType)
            {
                Items.Add(new AggregateFuctionItem(resultFieldName, fieldName, function, dataType));
            }

            /// <summary>
            /// For each item, the row's value in that field is appended to the list under keyValue,
            /// and the list is created on first use. DBNull cells are skipped, so a group whose
            /// field is always null never gets an entry.
            /// </summary>
            internal void TakeValues(string keyValue, DataRow rowSource)
            {
                foreach (var item in this.Items)
                {
                    if (rowSource[item.FieldName] != null && rowSource[item.FieldName] != DBNull.Value)
                    {
                        object value;
                        // A field named "*" contributes 1 per row instead of its cell value.
                        if (item.FieldName == "*")
                        {
                            value = 1;
                        }
                        else
                        {
                            value = rowSource[item.FieldName];
                        }

                        if (value != null)
                        {
                            if (!item.Values.ContainsKey(keyValue))
                            {
                                item.Values.Add(keyValue, new List<object>());
                            }

                            item.Values[keyValue].Add(value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Describes one aggregate expression: its source field, result column name, function and
        /// result type. It also holds, for each group key, the list of raw values collected.
        /// </summary>
        private class AggregateFuctionItem
        {
            public string ResultFieldName { get; set; }

            public string FieldName { get; set; }

            public FunctionTypeEnum Function { get; set; }

            public Dictionary<string, List<object>> Values { get; set; }

            public Type DataType { get; set; }

            public AggregateFuctionItem(string resultFieldName, string fieldName, FunctionTypeEnum function, Type dataType)
            {
                this.ResultFieldName = resultFieldName;
                this.FieldName = fieldName;
                this.Function = function;
                this.DataType = dataType;
                // Values maps each composite key string to the non-null values gathered from rows
                // with that key.
                this.Values = new Dictionary<string, List<object>>();
            }
        }
    }
}
