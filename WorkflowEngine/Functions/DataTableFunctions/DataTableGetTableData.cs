/*
 * Loads data from a named table into a DataTable. It passes the table name and an optional field
 * list to the inherited GetTableData helper and returns that helper's result unchanged.
 */
using System;
using System.Data;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableGetTableData : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableGetTableData";

        public VarType ReturnType => VarType.DataTable;

        public string[] Overloads => new string[]
        {
            "DataTableGetTableData(\"TableName\")",
            "DataTableGetTableData(\"TableName\", \"Fields\")"
        };

        public string Description => "Gibt die Daten aus einer Büro+ oder SQL Tabelle als DataTable zurück. Für eine Büro+ Tabelle müssen die Spalten angegeben werden";

        public DateTime ValidDate => dateV0153;

        public DataTableGetTableData()
            : base()
        {
            // The table name is required, and the field list is optional.
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            var tableName = GetString(Parameter[0]);
            // When the field list is missing, an empty string is passed on. Whether that works for
            // a given table is decided inside GetTableData, not here.
            var fields = string.Empty;
            if (Parameter.Length > 1)
            {
                fields = GetString(Parameter[1]);
            }

            return GetTableData(tableName, fields);
        }
    }
}
