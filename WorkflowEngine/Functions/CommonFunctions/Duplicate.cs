/*
 * Copies a script value, choosing the method by its runtime type. A Dictionary<string, object>
 * gets a new map with the same entries. A DataTable is rebuilt column by column and row by row. An
 * XmlElementList is refused with an exception. Every other value is serialized and deserialized
 * through Utility into a new instance of the same runtime type.
 */
using System;
using System.Collections.Generic;
using BraroTro;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class Duplicate : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "Duplicate"; } }

        public VarType ReturnType { get { return VarType.Unknown; } }

        public string[] Overloads
        {
            get
            {
                return new string[] {
                    "Duplicate(Array)",
                    "Duplicate(Dictionary)",
                    "Duplicate(DataTable)",
                    "Duplicate(XmlElement)"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Erstellt eine exakte Kopie von einem Objekt";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0170;
            }
        }
        #endregion

        #region Constructors

        public Duplicate()
        {
            this.AddPossibleParameterCount(1);
        }

        #endregion

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The parameter must not be null, because each check below calls GetType on it.
            var value = Parameter[0];

            // The type must match exactly, so a subclass of Dictionary<string, object> falls
            // through to serialization. Only the map is new: both maps hold the same value
            // references, so a change inside a nested object shows in both.
            if (value.GetType() == typeof(Dictionary<string, object>))
            {
                Dictionary<string, object> map = (Dictionary<string, object>)value;
                Dictionary<string, object> newMap = new Dictionary<string, object>();
                foreach (string key in map.Keys)
                {
                    newMap.Add(key, map[key]);
                }
                return newMap;
            }

            // The DataTable is recognized by its type name. Only column name and data type are
            // copied, so constraints, primary keys, expressions and default values are missing
            // from the copy. ImportRow then brings over each row's values and row state.
            if (value.GetType().Name == "DataTable")
            {
                System.Data.DataTable dt = (System.Data.DataTable)value;
                System.Data.DataTable newDt = new System.Data.DataTable();
                foreach (System.Data.DataColumn col in dt.Columns)
                {
                    newDt.Columns.Add(col.ColumnName, col.DataType);
                }
                foreach (System.Data.DataRow dr in dt.Rows)
                {
                    newDt.ImportRow(dr);
                }
                return newDt;

            }

            if (value.GetType().Name == "XmlElementList")
            {
                throw new Exception("XmlElementList kann nicht dupliziert werden.");
            }

            // The round trip uses the value's runtime type, so the result has the same type as the
            // input.
            var json = Utility.SerializeObject(value);
            return Utility.DeserializeObject(json, value.GetType());

        }
        #endregion
    }
}
