/*
 * Describes one database field of a table definition. These fields are loaded with the table
 * definition XML and shown in the UI. Besides its plain properties, the class builds several
 * display strings from them. ToString returns the tab-separated detailed form, so lists and grids
 * show that text.
 */
using System.Dynamic;

namespace WorkflowData
{
    /// <summary>
    /// Repräsentiert die Felddefinitionen einer Datenbank.
    /// </summary>
    public class NextField
    {
        #region public properties
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public string FieldType { get; set; }
        public int FieldSize { get; set; }
        public bool CanAccess { get; set; }
        public bool IsCalcField { get; set; }
        public bool ReadOnly { get; set; }
        public string Info { get; set; }
        public string IndexNames { get; set; }
        /// <summary>
        /// Joins name and info with " - ". For example, FieldName "Id" and Info "key" give "Id -
        /// key"; a null Info leaves a trailing " - ".
        /// </summary>
        public string FieldNameAndInfo {
            get
            {
                return this.FieldName + " - " + this.Info;
            }
        }
        /// <summary>
        /// Puts IndexNames before the field name, for example "IX1 - Id".
        /// </summary>
        public string IndexAndFieldName
        {
            get
            {
                return this.IndexNames + " - " + this.FieldName;
            }
        }
        public string DisplayNameDetailed
        {
            get
            {
                string readOnly = this.ReadOnly ? " (read only)" : string.Empty;
                // Only the types "UnicodeString" and "String" show FieldSize. For example,
                // FieldName "Name", type "String", size 40, read only and Info "x" give
                // "Name\tString (40) (read only)\tx". Other types leave out the size.
                switch (this.FieldType)
                {
                    case "UnicodeString":
                    case "String":
                        return string.Format("{0}\t{1} ({2}){3}\t{4}",
                                                this.FieldName, this.FieldType, this.FieldSize, readOnly, this.Info);

                    default:
                        return string.Format("{0}\t{1}{2}\t{3}",
                                           this.FieldName, this.FieldType, readOnly, this.Info);
                }
            }
        }
        public string FieldTypeDetailed
        {
            get
            {
                string readOnly = this.ReadOnly ? " (read only)" : string.Empty;
                // Unlike DisplayNameDetailed, only "String" gets the size here, with no space
                // before it: size 40 gives "String(40)". A UnicodeString of size 40 shows just
                // "UnicodeString".
                switch (this.FieldType)
                {
                    case "String":
                        return string.Format("{0}({1}){2}", this.FieldType, this.FieldSize, readOnly);

                    default:
                        return string.Format("{0}{1}", this.FieldType, readOnly);
                }
            }
        }

        #endregion public properties


        #region Constructor

        /// <summary>
        /// Default-Konstruktor
        /// </summary>
        public NextField()
        {

        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="TableName"></param>
        public NextField(string TableName)
        {
            this.TableName = TableName;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        public NextField(string TableName, string FieldName)
        {
            this.TableName = TableName;
            this.FieldName = FieldName;
        }


        #endregion


        #region public functions

        /// <summary>
        /// Funktion ist notwendig wenn Objects als Daten im DataGridView angezeigt werden sollen.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.DisplayNameDetailed;
        }
        
        #endregion

    }
}
