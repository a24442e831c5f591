/*
 * Fills a data grid with rows taken from a DataTable value or from a table name. It first asks the
 * UI for the grid's field list and then shapes the data to those fields. A DataTable is copied and
 * its columns trimmed and reordered, while a table name is loaded through GetTableData with the
 * field list. The result goes out in a second UI command, so the two commands must run in this
 * order.
 */
using System;
using System.Data;
using System.Linq;
using BraroTro;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class FillDataGrid : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "FillDataGrid"; }
        }

        public override bool IsUICommand
        {
            get { return true; }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] {   "FillDataGrid(\"Tabelle\", DataGrid)", 
                                        "FillDataGrid(DataTable, DataGrid)" };
            }
        }

        public string Description => "Füllt Daten in ein DataGrid ab.";

        public DateTime ValidDate => dateDefault;
		#endregion

		public FillDataGrid() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Parameter[1] is the grid, although the variable is called table. It names the grid
            // in both commands.
            string table = GetString(Parameter[1]);

            // The reply is read as a string array of field names, and both branches below depend
            // on it.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs($"GetFieldList({table})", null);
            SendUICommand(this, e);

            DataTable dt;
            if (Parameter[0].GetType() == typeof(DataTable))
            {
                // Working on a copy keeps the caller's table unchanged while columns are removed
                // and moved.
                dt = ((DataTable)Parameter[0]).Copy();
                // DataTable refuses to remove a column that belongs to its primary key, so the key
                // is cleared first.
                dt.PrimaryKey = new DataColumn[] { };
                string[] tableFields = (string[])e.Data;
                // An empty field list leaves all columns in their original order.
                if (tableFields.Length > 0)
                {
                    // The loop walks backwards so that RemoveAt does not shift columns not yet
                    // checked.
                    for (int i = dt.Columns.Count - 1; i >= 0; i--)
                    {
                        if (!tableFields.Contains(dt.Columns[i].ColumnName))
                        {
                            dt.Columns.RemoveAt(i);
                        }
                    }

                    // Each field is moved to its position in the list. For example, columns [Id,
                    // Name, City] with fields [Name, Id] become [Id, Name] after removal, then
                    // [Name, Id].
                    for (int i = 0; i < tableFields.Length; i++)
                    {
                        // The loop stops once the index passes the remaining columns. With fields
                        // [Name, Zip, Id] and columns [Id, Name], Zip sends a message at i=1, and
                        // the loop ends at i=2 before Id is looked at.
                        if (i >= dt.Columns.Count)
                            break;

                        if (dt.Columns.Contains(tableFields[i]))
                        {
                            dt.Columns[tableFields[i]].SetOrdinal(i);
                        }
                        else
                        {
                            SendMessage("Ungültige Spalte in DataGrid definiert", 0, MessageTypeEnum.Info, Utility.EventIdEnum.Event10000);
                        }
                    }
                }
            }
            else
            {
                // Otherwise the first argument is a table name, lower-cased. The field names,
                // passed through ConcatItems with ",", choose the fields GetTableData loads.
                string sFields = ((string[])e.Data).ConcatItems(",");
                string sTable = GetString(Parameter[0]).ToLower();
                dt = GetTableData(sTable, sFields);
            }

            // The shaped table is sent to the grid named by the second argument.
            WorkFormUICommandEventArgs e2 = new WorkFormUICommandEventArgs($"FillDataGrid({table})", dt);
            SendUICommand(this, e2);

            return true;
        }
    }
}
