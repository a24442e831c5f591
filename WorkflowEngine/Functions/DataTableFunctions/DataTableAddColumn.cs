/*
 * Adds one typed column to a DataTable passed in by a workflow script and returns true. The type
 * name in the third argument is matched case-insensitively and picks both the CLR type and the
 * default value. The optional fourth and fifth arguments set a string length limit or are stored
 * as decimal metadata. An unknown type name throws before the table is changed.
 */
using System;
using System.Data;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableAddColumn : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableAddColumn";

        public VarType ReturnType => VarType.Boolean;

        public string[] Overloads => new string[]
        {
            "DataTableAddColumn(DataTable, \"ColumnName\", \"DataType\")",
            "DataTableAddColumn(DataTable, \"ColumnName\", \"DataType\", MaxSize)",
            "DataTableAddColumn(DataTable, \"ColumnName\", \"DataType\", MaxDigits, Decimals)",
        };

        public string Description => "Fügt einer DataTable eine Spalten hinzu";

        public DateTime ValidDate => dateV0153;

        public DataTableAddColumn()
            : base()
        {
            // Three to five arguments cover the three overloads, and CheckParameterCount in
            // Execute enforces this range.
            SetMinMaxParameterCount(3, 5);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var table = Parameter[0] as DataTable;
            if (table == null)
            {
                throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
            }

            var columnName = Parameter[1].ToString();
            var dataType = Parameter[2].ToString();
            // When the optional arguments are missing they become 0. For strings this means no
            // MaxLength is set, and for decimals 0 is stored in the extended properties.
            var maxSize = Parameter.Length > 3 ? GetInteger(Parameter[3]) : 0;
            var decimals = Parameter.Length > 4 ? GetInteger(Parameter[4]) : 0;

            var column = new DataColumn(columnName);
            // ToLower makes "String", "STRING" and "string" equivalent.
            switch (dataType.ToLower())
            {
                case "string":
                    column.DataType = typeof(string);
                    column.DefaultValue = string.Empty;
                    if (maxSize > 0)
                    {
                        column.MaxLength = maxSize;
                    }
                    break;

                case "integer":
                    column.DataType = typeof(int);
                    column.DefaultValue = 0;
                    break;

                case "date":
                case "datetime":
                    column.DataType = typeof(DateTime);
                    column.DefaultValue = DateTime.MinValue;
                    break;

                case "decimal":
                    column.DataType = typeof(decimal);
                    column.DefaultValue = 0;
                    // MaxSize and Decimals are kept only as extended properties. The column itself
                    // still accepts any decimal value.
                    column.ExtendedProperties.Add("MaxSize", maxSize);
                    column.ExtendedProperties.Add("Decimals", decimals);
                    break;

                case "boolean":
                    column.DataType = typeof(bool);
                    column.DefaultValue = false;
                    break;

                // Picture columns get no default value, so new rows hold DBNull in them.
                case "picture":
                    column.DataType = typeof(System.Drawing.Image);
                    break;

                default:
                    throw new Exception($"Ungültiger Datentyp: {dataType}");
            }

            // The column is attached only after its type and default are fully set. Adding a
            // second column with an existing name makes the collection throw.
            table.Columns.Add(column);

            return true;
        }
    }
}
