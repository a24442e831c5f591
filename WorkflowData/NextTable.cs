/*
 * Holds one table's definition as plain lists of fields, indexes, index fields, referenced tables
 * and nested tables, filled in by callers after construction. The two query methods read only
 * IndexFields, matching entries by FieldName or IndexNames. ToString yields just the table name.
 */
using System.Collections.Generic;

namespace WorkflowData
{
    /// <summary>
    /// Enthï¿½lt Tabellendefinitionen
    /// </summary>
    public class NextTable
    {
        public string TableName { get; set; }
        public string TableSchema { get; set; }
        public List<NextField> Fields { get; set; }
        public List<NextIndex> Indexes { get; set; }
        public List<NextField> IndexFields { get; set; }
        public List<NextTable> RefTables { get; set; }
        public List<NextTable> NestedTables { get; set; }

        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public NextTable()
        {
            this.Fields = new List<NextField>(10);
            this.IndexFields = new List<NextField>(10);
            this.Indexes = new List<NextIndex>(5);
            // RefTables is not created here and stays null until a caller assigns it.
            this.NestedTables = new List<NextTable>();
        }

        /// <summary>
        /// Parameter-Konstruktor
        /// </summary>
        /// <param name="TableName"></param>
        public NextTable(string TableName) : this()
        {
            this.TableName = TableName;
        }


        #region public functions

        /// <summary>
        /// Gibt die Index-Namen als Komma-Getrennter String des Parameters FieldName zurï¿½ck
        /// </summary>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        public string GetIndexNames(string FieldName)
        {
            // Every index-field entry for this column counts, so a column in several indexes adds
            // one IndexNames value per entry.
            List<NextField> indexFields = this.IndexFields.FindAll(x => x.FieldName == FieldName);
            string s = string.Empty;

            foreach (NextField field in indexFields)
            {
                // A comma goes in only once text exists, so "IX_A" then "IX_B" gives "IX_A,IX_B",
                // and no match returns an empty string.
                if (s != string.Empty)
                {
                    s += ",";
                }
                s += field.IndexNames;
            }

            return s;
        }

        /// <summary>
        /// Gibt pro Index die FirstFields aus
        /// </summary>
        /// <returns></returns>
        public List<NextField> GetFirstIndexFields()
        {
            List<NextField> l = new List<NextField>(this.IndexFields.Count);
            NextField lastField = null;
            foreach (NextField field in this.IndexFields)
            {
                
                // Only consecutive entries are compared, so IndexFields must be grouped by index.
                // For IndexNames A, A, B, A the first, third and fourth entries are returned.
                if (lastField == null || lastField.IndexNames != field.IndexNames)
                {
                    l.Add(field);
                }
                lastField = field;
            }

            // The list is presized to the full IndexFields count, and this trims the unused
            // capacity.
            l.TrimExcess();
            return l;
        }


        /// <summary>
        /// Translates the object into a string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.TableName;
        }

        #endregion
    }
}
