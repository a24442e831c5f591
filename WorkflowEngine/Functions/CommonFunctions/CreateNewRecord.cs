/*
 * Starts a new record in a named table held either in DatabaseObjects or in BueroPlusDataObjects,
 * and saves pending edits of the current record first. Execute resolves the table.
 * GetNewTableObject creates a dataset for a registered entry that is still null, and AddXmlData
 * copies optional field values from XML into the new record.
 */
using static BraroTro.Utility;
using System;
using System.Xml;
using WorkflowData;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Creates a new record in the table
    /// </summary>
    public class CreateNewRecord : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "CreateNewRecord";

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "CreateNewRecord(\"Tabelle\")", "CreateNewRecord(\"Tabelle\", xmlData)" };

        /// <summary>
        /// 
        /// </summary>
        public string Description => "Erstellt einen neuen Datensatz in einer Büro+ ode SQL Tabelle";

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateDefault;

        /// <summary>
        /// 
        /// </summary>
        public override bool NeedDatabaseObjects => true;

        /// <summary>
        /// 
        /// </summary>
        public override bool NeedBueroPlusDataObjects => true;

        /// <summary>
        /// 
        /// </summary>
        public CreateNewRecord() : base()
        {
            SetMinMaxParameterCount(1, 2);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Lookups below use the lowercased name, e.g. "Orders" is searched as "orders".
            var table = GetString(Parameter[0]).ToLower();

            // A second argument that is not an XmlElement becomes null, so no field values are
            // set.
            XmlElement xmlData = Parameter.Length > 1 ? Parameter[1] as XmlElement : null;

            if (DatabaseObjects.ContainsKey(table))
            {
                // Pending changes are written before AddNewRecord, so the previous record's edits
                // are saved first.
                if (DatabaseObjects[table].HasChanges)
                {
                    DatabaseObjects[table].Update();
                    SendMessage($"Update auf {DatabaseObjects[table].TableName}", -1, MessageTypeEnum.Info, EventIdEnum.RunFunction_UpdateRecord);
                }
                DatabaseObjects[table].AddNewRecord();
                AddXmlData(DatabaseObjects[table], xmlData);
            }
            else if (BueroPlusDataObjects.ContainsKey(table))
            {
                // A null entry means the table is registered but has no dataset yet. One is built
                // via GetNewTableObject and CreateNew2 and stored under the same key.
                if (BueroPlusDataObjects[table] == null)
                {
                    var ds = GetNewTableObject(table).Dataset;
                    BueroPlusDataObjects[table] = ds.CreateNew2();
                }
                else
                {
                    // The info message is sent only when Update returns true; CreateNew runs
                    // either way.
                    if (BueroPlusDataObjects[table].Update(UserName))
                    {
                        SendMessage($"Update auf {table}: {BueroPlusDataObjects[table].GetInfoString()}", -1, MessageTypeEnum.Info, EventIdEnum.RunFunction_UpdateRecord);
                    }
                    BueroPlusDataObjects[table].CreateNew();

                }
                AddXmlData(BueroPlusDataObjects[table], xmlData);
            }
            else
            {
                throw new Exception($"Ungültiger Tabellenname: {table}");
            }



            return true;
        }


        BpTable GetNewTableObject(string TableName)
        {
            BpTable myTable = null;
            // A backslash marks a nested dataset, and the name is split at the last backslash.
            // orders\items gives parent orders and sub-table items, while a\b\c gives parent a\b.
            if (TableName.Contains("\\"))
            {
                FunctionInfo.CheckFunction(UniqueNameEnum.NestedDataset);
                int i = TableName.LastIndexOf("\\");
                string tableName = TableName.Substring(0, i);
                string subTable = TableName.Substring(i + 1);

                BpTable table = null;
                // The parent comes from BueroPlusDetailTables first, otherwise from a
                // BueroPlusDataObjects entry wrapped in a new BpTable. If neither holds it, it is
                // reported as not loaded.
                if (!BueroPlusDetailTables.ContainsKey(tableName))
                {
                    if (!BueroPlusDataObjects.ContainsKey(tableName))
                    {
                        throw new Exception($"Tabelle {tableName} ist nicht geladen!");
                    }
                    else
                    {
                        table = new BpTable(BueroPlusDataObjects[tableName].Dataset);
                    }
                }
                else
                {
                    table = BueroPlusDetailTables[tableName];
                }

                myTable = table.GetNested(subTable);
            }
            else
            {
                myTable = new BpTable(BpApplication.BPApplication.GetDataset(TableName));
            }
            return myTable;
        }

        void AddXmlData(IDataClass dataClass, XmlElement xmlData)
        {
            if (xmlData == null) return;

            // Each direct child element sets one field by name with its inner text, so
            // <Data><Qty>5</Qty></Data> sets Qty to the string 5.
            foreach (XmlNode child in xmlData.ChildNodes)
            {
                dataClass.SetValue(child.Name, child.InnerText);
            }
        }
    }
}
