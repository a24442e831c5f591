using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WorkflowData
{
    /// <summary>
    /// Liste von Tabellendefinitionen
    /// </summary>
    public class NextTableList : List<NextTable>
    {

        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public NextTableList() : base()
        {
            // Initial capacity only. More than 150 tables still load.
            this.Capacity = 150; // Tabellen sollten bis zu 150 Tabellen laden kï¿½nnen.
        }

        /// <summary>
        /// Parameter-Konstruktor
        /// </summary>
        /// <param name="File"></param>
        public NextTableList(string File) : base()
        {
            this.Capacity = 150; // Tabellen sollten bis zu 150 Tabellen laden kï¿½nnen.

            // A missing file leaves the list empty. Only a loaded list is sorted by TableName.
            if (System.IO.File.Exists(File))
            {
                NextTableList list = NextTableList.LoadFromXml(File);
                this.AddRange(list);
                this.Sort(new NextTableComparer());
                this.TrimExcess();
            }
        }

        /// <summary>
        /// Lï¿½dt die Tabellendefinitionen aus einem XML-File
        /// </summary>
        /// <param name="File"></param>
        /// <returns></returns>
        public static NextTableList LoadFromXml(string File)
        {
            NextTableList nextTables = (NextTableList)DataMain.LoadXML(File, typeof(NextTableList));

            // Feld "GlobalInfo" ï¿½berprï¿½fen und ggf. hinzufï¿½gen
            foreach(NextTable nt in nextTables)
            {
                // Every table lacking a "GlobalInfo" field gets a read-only one at position 0. A
                // later SaveAsXml writes it to the file.
                if (nt.Fields.FirstOrDefault(x => x.FieldName == "GlobalInfo") == null)
                {
                    NextField f = new NextField(nt.TableName, "GlobalInfo");
                    f.FieldType = "UnicodeString";
                    f.ReadOnly = true;
                    f.CanAccess = true;

                    nt.Fields.Insert(0, f);
                }
            }

            return nextTables;
        }

        /// <summary>
        /// Speichert die Tabellendefinitionen in einem XML-File
        /// </summary>
        /// <param name="File"></param>
        public void SaveAsXml(string File)
        {
            DataMain.SaveXML(File, this);
        }

        /// <summary>
        /// Gibt die Tabelle mit dem TableNamen zurï¿½ck
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public NextTable GetTable(string TableName)
        {
            // The path is split at backslashes. "Orders\Items" finds top-level "Orders", then
            // "Items" among its NestedTables. Any missing segment returns null.
            string[] ss = TableName.Split('\\');
            NextTable src = null;

            foreach (string table in ss)
            {
                if (src == null)
                {
                    src = this.Find(x => x.TableName == table);

                    if (src != null) continue;

                    break;

                }
                else
                {
                    src = src.NestedTables.Find(x => x.TableName == table);
                    if (src == null) break;
                }
            }

            return src;
        }

        /// <summary>
        /// Gibt alle Tabellennamen in der Liste als String-Array zurï¿½ck
        /// </summary>
        /// <returns></returns>
        public string[] GetTableNames()
        {
            // Returns the names sorted. The list itself keeps its order.
            return this.OrderBy(t => t.TableName).Select(t => t.TableName).ToArray();
        }

        /// <summary>
        /// Gibt alle Tabellennamen in der Liste als String-Array zurï¿½ck
        /// mit den Nested-Tables
        /// </summary>
        /// <returns></returns>
        public string[] GetTableNamesWithNested()
        {
            List<string> lst = new List<string>();

            // Keeps list order, not sorted. Nested names use the backslash path that GetTable
            // accepts, such as "A\B\C".
            foreach (NextTable t in this)
            {
                lst.Add(t.TableName);

                // Every table, nested ones included, needs a non-null NestedTables for this walk.
                if (t.NestedTables.Count > 0)
                {
                    lst.AddRange(this.GetNestedTables(t, t.TableName));
                }
            }

            return lst.ToArray();
        }

        /// <summary>
        /// Gibt die Nested-Tablenames zurï¿½ck
        /// </summary>
        /// <param name="Table"></param>
        /// <param name="ParentTableName"></param>
        /// <returns></returns>
        private List<string> GetNestedTables(NextTable Table, string ParentTableName)
        {
            List<string> lst = new List<string>();

            foreach (NextTable t in Table.NestedTables)
            {
                string newTableName = ParentTableName + "\\" + t.TableName;
                lst.Add(newTableName);

                if (t.NestedTables.Count > 0)
                {
                    lst.AddRange(this.GetNestedTables(t, newTableName));
                }
            }

            return lst;
        }

    }
}
