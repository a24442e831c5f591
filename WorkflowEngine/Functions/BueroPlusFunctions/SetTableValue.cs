/*
 * Script function that writes a value into a field given as "Table.Field". It tries a Büro+
 * dataset first, then an OleDb data object. It returns true once a write was made, and false when
 * neither source resolves the table name.
 */
using System;
using BpApplication;

namespace WorkflowEngineNS.Functions.BueroPlusFunctions
{
    public class SetTableValue : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "SetTableValue"; } }
        public VarType ReturnType { get { return VarType.Boolean; } }
        public string[] Overloads { get { return new string[] { "SetTableValue(TabelleFeld, Wert)" }; } }
        public string Description { get { return "Schreibt ein Wert in eine Büro+ Tabelle. Für TabelleFeld kann auch eine Variable verwendet werden."; } }
        public DateTime ValidDate { get { return dateV0175; } }

        #endregion Properties

        #region ctor

        public SetTableValue() : base() { SetMinMaxParameterCount(2, 2); }

        #endregion ctor

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string TabelleFeld = Parameter[0].ToString();
            // Splits the same way as the read function: the first dot separates table from field,
            // and a string without a dot throws.
            int IndexPunkt = TabelleFeld.IndexOf(".");
            if (IndexPunkt < 0) throw new Exception(string.Format("Ungültiger Wert für Parameter Tabelle.Feld: {0}", Parameter[0]));
            string Field = TabelleFeld.Substring(IndexPunkt + 1);
            TabelleFeld = TabelleFeld.Substring(0, IndexPunkt);
            BPDataset BpData = GetBpDataset(TabelleFeld);
            if (BpData != null)
            {
                // With a current data class, the value goes into that record in edit mode and no
                // Post is made here. Otherwise the dataset itself is put into edit mode, changed
                // and posted at once.
                if (BpData.CurrentDataClass != null)
                {
                    BpData.CurrentDataClass.Edit();
                    BpData.CurrentDataClass.SetValue(Field, Parameter[1]);
                }
                else
                {
                    BpData.Edit();
                    ((BPBaseDataset)BpData).SetValue(Field, Parameter[1]);
                    BpData.Post();
                }
                return true;
            }

            WorkflowData.OleDbDataClass Data = GetOleDbData(TabelleFeld);
            if (Data != null)
            {
                Data.SetValue(Field, Parameter[1]);
                return true;
            }

            return false;
        }
    }
}
