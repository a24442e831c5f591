/*
 * Removes the row at a given index from a DataTable and reports success as a boolean. Every
 * exception, including a first argument that is not a table, is logged and turned into false
 * rather than reaching the workflow.
 */
using System;
using System.Data;
using System.Linq;
using WorkflowData;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.DataTableFunctions
{
    public class DataTableDeleteRow : BaseFunction, IWorkflowFunction
    {
        public string FunctionName => "DataTableDeleteRow";

        public VarType ReturnType => VarType.Boolean;

        public string[] Overloads => new string[]
        {
            "DataTableDeleteRow(DataTable, RowIndex)"
        };

        public string Description => "Löscht einen Datensatz aus dem DataTable";

        public DateTime ValidDate => dateV0156;

        public DataTableDeleteRow()
            : base()
        {
            // Exactly two arguments are accepted.
            AddPossibleParameterCount(2);
        }

        public object Execute(object[] Parameter)
        {
            try
            {
                CheckParameterCount(Parameter);

                var table = Parameter[0] as DataTable;
                if (table == null)
                {
                    throw new Exception("Der erste Parameter muss von Typ DataTable sein.");
                }

                var idx = GetInteger(Parameter[1]);
                // An index at or past the end returns false without logging. A negative index is
                // left to RemoveAt, and its exception ends in the catch.
                if (idx >= table.Rows.Count)
                {
                    return false;
                }

                // RemoveAt takes the row out of the collection, so every later row moves down one
                // index.
                table.Rows.RemoveAt(idx);

                return true;
            }
            catch (Exception ex)
            {
                // The error is logged with event id 30000 before false is returned.
                BraroTro.Utility.LogError(ex, "Fehler in DataTableDeleteRow", (BraroTro.Utility.EventIdEnum)30000);

                return false;
            }
        }
    }
}
