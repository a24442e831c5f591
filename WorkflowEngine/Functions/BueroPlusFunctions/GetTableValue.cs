/*
 * Script function that reads one field from a table given as "Table.Field". It looks in the Büro+
 * datasets first, then in the OleDb data objects, and returns null when neither knows the table.
 */
using System;
using BpApplication;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class GetTableValue : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "GetTableValue"; } }
        /// <summary>
        /// Unknown, because the type of the returned value depends on the field that is read.
        /// </summary>
        public VarType ReturnType { get { return VarType.Unknown; } }
        public string[] Overloads { get { return new string[] { "GetTableValue(TabelleFeld)" }; } }
        public string Description { get { return "Gibt ein Wert aus einer Büro+ Tabelle zurück. Für Tabelle.Feld kann auch eine Variable verwendet werden."; } }
        public DateTime ValidDate { get { return dateV0175; } }

        #endregion Properties

        #region ctor

        public GetTableValue() : base() { SetMinMaxParameterCount(1, 1); }

        #endregion ctor

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string TabelleFeld = Parameter[0].ToString();
            // Splits at the first dot only, so "Adressen.Name.X" gives table "Adressen" and field
            // "Name.X"; a string without a dot throws.
            int IndexPunkt = TabelleFeld.IndexOf(".");
            if (IndexPunkt < 0) throw new Exception(string.Format("Ungültiger Wert für Parameter Tabelle.Feld: {0}", Parameter[0]));
            string Field = TabelleFeld.Substring(IndexPunkt + 1);
            TabelleFeld = TabelleFeld.Substring(0, IndexPunkt);
            BPDataset BpData = GetBpDataset(TabelleFeld);
            if (BpData != null)
            {
                return ((BPBaseDataset)BpData).GetValue(Field);
            }

            // Reached only when no Büro+ dataset matched the table name.
            WorkflowData.OleDbDataClass Data = GetOleDbData(TabelleFeld);
            if (Data != null)
            {
                return Data.GetValue(Field);
            }

            return null;
        }
    }
}
