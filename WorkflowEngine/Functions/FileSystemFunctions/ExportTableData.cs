/*
 * Workflow function that writes the rows of a table to a delimited text file. The first argument
 * is either a DataTable, which is used directly, or a table name that GetTableData loads together
 * with the optional field list. Optional arguments control a header line, a comma-separated column
 * filter, the text encoding and double-quote wrapping of values. Any existing target file is
 * deleted, then each row is written in the table's column order, and the function returns true or
 * throws.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class ExportTableData : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get { return "ExportTableData"; }
        }
        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }
        public string[] Overloads
        {
            get
            {
                return new string[] {   "ExportTableData(\"TableName\", Filename, Separator, [WriteHeader], [Fields], [Encoding], [Maskierung])",
                                        "ExportTableData(DataTable, Filename, Separator, [WriteHeader], [Fields], [Encoding], [Maskierung])"};
            }
        }
        public string Description
        {
            get { return "Exportiert Daten einer Büro+ Tabelle, SQL Tabelle oder DataTable in ein CSV File"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0155; }
        }
        public ExportTableData()
        {
            SetMinMaxParameterCount(3, 7);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // A DataTable argument is taken as is; anything else leaves dt null and is treated as
            // a table name further down.
            DataTable dt = Parameter[0] as DataTable;
            string strFilename = Parameter[1].ToString();
            string strSeparator = Parameter[2].ToString();
            bool blnWriteHeader = false;
            if (Parameter.Length > 3)
            {
                blnWriteHeader = GetBoolean(Parameter[3]);
            }
            string strFields = string.Empty;
            // An empty field list means that all columns are exported.
            if (Parameter.Length > 4) strFields = Parameter[4].ToString();
            string strEncoding = string.Empty;
            if (Parameter.Length > 5)
            {
                strEncoding = Parameter[5].ToString();
            }

            bool blnMaskChar = false;
            if (Parameter.Length > 6)
            {
                blnMaskChar = GetBoolean(Parameter[6]);
            }

            if (dt == null)
            {
                string strTableName = Parameter[0].ToString();
                // The raw field string is also handed to GetTableData; the column filter below is
                // applied again to whatever table comes back.
                dt = GetTableData(strTableName, strFields);
            }
            if (dt == null) { throw new Exception("Tabelle nicht geladen"); }

            if (File.Exists(strFilename))
            {
                File.Delete(strFilename);
            }

            // When the encoding lookup yields Encoding.Default, UTF-8 is used instead.
            Encoding enc = FlatFile.GetEncoding(strEncoding);
            if (enc == Encoding.Default) enc = Encoding.UTF8;

            // Field names are trimmed and lowercased so the match against column names ignores
            // case; for example " Id, NAME" gives ["id", "name"], which matches the columns "ID"
            // and "Name".
            String[] fields = strFields.Split(',');
            for(int idx = 0; idx < fields.Length; idx++)
            {
                fields[idx] = fields[idx].Trim().ToLower();
            }

            using (var sw = new StreamWriter(strFilename, false, enc))
            {
                if (dt != null)
                {
                    if (blnWriteHeader)
                    {
                        StringBuilder sb = new StringBuilder();
                        bool blnFirst = true;
                        foreach (DataColumn dc in dt.Columns)
                        {
                            // Output order follows dt.Columns rather than the order of the field
                            // list, and field names that match no column are ignored.
                            if ( strFields == string.Empty || fields.Contains( dc.ColumnName.ToLower()) )
                            {
                                if (!blnFirst) sb.Append(strSeparator);
                                sb.Append(dc.ColumnName);
                                blnFirst = false;
                            }
                        }
                        sw.WriteLine(sb.ToString());
                    }


                    foreach (DataRow dr in dt.Rows)
                    {
                        StringBuilder sb = new StringBuilder();
                        bool blnFirst = true;
                        foreach (DataColumn dc in dt.Columns)
                        {
                            if (strFields == string.Empty || fields.Contains(dc.ColumnName.ToLower()))
                            {
                                if (!blnFirst) sb.Append(strSeparator);
                                // Quoting only wraps the value; the header line is never quoted,
                                // and the value text itself is written unchanged.
                                if (blnMaskChar) sb.Append("\"");
                                sb.Append(dr[dc].ToString());
                                if (blnMaskChar) sb.Append("\"");
                                blnFirst = false;
                            }
                        }
                        sw.WriteLine(sb.ToString());
                    }
                }

                sw.Flush();
                sw.Close();
            }
            return true;
        }
    }
}
