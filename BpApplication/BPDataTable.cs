/*
 * Turns a list of field descriptions into an empty ADO.NET DataTable schema, then reads the
 * current record of a dataset into an object array that matches those columns. CreateTable builds
 * the columns and must run before GetTableData, which reads them back by caption. Field types with
 * no column mapping are skipped and collected in FieldTypeNoWork.
 */
using System;
using System.Collections.Generic;
using BpNT;
using WorkflowData;

namespace BpApplication
{
    public class BPDataTable : System.Data.DataTable
    {
        /// <summary>
        /// Current record taken from the dataset passed to the last GetTableData call.
        /// </summary>
        internal IAutoDataSet _dataset;
        /// <summary>
        /// Schema built by CreateTable; a new table replaces it on each call.
        /// </summary>
        internal System.Data.DataTable _dataTable;

        public List<string> FieldTypeNoWork
        {
            get { return _fieldTypeNoWork; }
            set { _fieldTypeNoWork = value; }
        }
        /// <summary>
        /// Never cleared, so unmapped type names pile up across CreateTable calls, each stored
        /// once.
        /// </summary>
        private List<string> _fieldTypeNoWork = new List<string>();

        public BPDataTable()
        {
        }

        public System.Data.DataTable CreateTable(List<NextField> listFilter)
        {
            _dataTable = new System.Data.DataTable();

            // Only added columns count down, so after the 655th added column the loop stops and
            // later fields are dropped; skipped types do not use up the limit.
            int MaxFields = 655;    // Max Feldanzahl von MS SQL Server = 1024(WARNING: The maximum number of columns allowed on a table is 1024 columns)

            foreach (NextField nextField in listFilter)
            {
                switch (nextField.FieldType)
                {
                    case "WideString":
                    case "UnicodeString":
                    case "Blob":
                    case "Table":
                    case "Byte":
                    case "Info":
                    case "String":
                        // DataColumnCollection.Add throws if two fields share a name.
                        _dataTable.Columns.Add(nextField.FieldName, typeof(string));
                        MaxFields--;
                        break;

                    case "AutoInc":
                    case "Smallint":
                    case "SmallInt":
                    case "Integer":
                        _dataTable.Columns.Add(nextField.FieldName, typeof(long));
                        MaxFields--;
                        break;

                    case "Date":
                    case "Time":
                    case "DateTime":
                        _dataTable.Columns.Add(nextField.FieldName, typeof(DateTime));
                        MaxFields--;
                        break;

                    case "Boolean":
                        _dataTable.Columns.Add(nextField.FieldName, typeof(string));
                        MaxFields--;
                        break;

                    case "Single":
                    case "Float":
                        _dataTable.Columns.Add(nextField.FieldName, typeof(float));
                        MaxFields--;
                        break;

                    case "Double":
                        _dataTable.Columns.Add(nextField.FieldName, typeof(double));
                        MaxFields--;
                        break;

                    case "Array":
                        _dataTable.Columns.Add(nextField.FieldName, typeof(string));
                        MaxFields--;
                        break;

                    default:
                        // Records the unknown type name only the first time it is seen.
                        if (_fieldTypeNoWork.Find(delegate(string x) { return x == nextField.FieldType; }) == null)
                        {
                            _fieldTypeNoWork.Add(nextField.FieldType);
                        }
                        break;
                }
                if (MaxFields == 0)
                {
                    break;
                }
            }

            return _dataTable;
        }

        public object[] GetTableData(BPBaseDataset DataSet)
        {
            System.Collections.Generic.List<string> destList = new System.Collections.Generic.List<string>();
            // Caption defaults to ColumnName here, so these are the field names used in
            // CreateTable.
            foreach (System.Data.DataColumn table in _dataTable.Columns)
            {
                destList.Add(table.Caption);
            }

            _dataset = DataSet.GetCurrent();

            object[] lSatzObj = new object[_dataTable.Columns.Count];
            for (int i = 0; i < destList.Count; i++)
            {
                // A column named GlobalInfo takes the dataset's info string rather than a field
                // value.
                if (destList[i] == "GlobalInfo")
                {
                    lSatzObj[i] = _dataset.GetInfoString();
                }
                else if (_dataset.Fields[destList[i]].FieldType == "Blob")
                {
                    // Blob fields are read through Text, matching the string column CreateTable
                    // gives them.
                    lSatzObj[i] = _dataset.Fields[destList[i]].Text;
                }
                else
                {
                    lSatzObj[i] = _dataset.Fields[destList[i]].Value;
                }
            }
            // Values are in column order, ready to add as one row of the table.
            return lSatzObj;
        }
    }
}
