using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using BpApplication;
using BraroTro;

namespace WorkflowEngineNS
{
    /// <summary>
    /// Dataset... verwaltet die Query , die hier übergeben wird. dient als Wrappper um dataset rum
    /// </summary>
    public class BpTable
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BpTable"/> class.
        /// </summary>
        /// <param name="Dataset">The dataset.</param>
        public BpTable(BPDataset Dataset)
        {
            this.Dataset = Dataset;
            Position = -1;
            // Bookmarks start empty, so HasRecord stays false until LoadBookmarks adds entries.
            Bookmarks = new List<string>(10);
            Position = 0;
        }
        #endregion

        #region Public Properties
        /// <value>Property Dataset </value>
        public BPDataset Dataset { get; set; }

        /// <value>Property Position </value>
        public int Position { get; set; }

        /// <value>Property Bookmarks </value>
        public List<string> Bookmarks { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Gets the DataClass assigned to the current bookmark or null
        /// </summary>
        /// <returns></returns>
        internal BPDataClass GetCurrentDataClass()
        {
            if (HasRecord)
            {
                return this.Dataset.GetRecord(this.Bookmarks[this.Position]);
            }

            return null;
        }
        /// <summary>
        /// Property HasRecord 
        /// </summary>
        internal bool HasRecord
        {
            get
            {
                // HasRecord is true only while Position lies in 0..Count-1, so it is false for a
                // null or empty bookmark list and becomes false once FetchNext steps past the last
                // bookmark, which ends the loop in GetDataTable.
                return ((this.Bookmarks != null && this.Position >= 0) && (this.Position < this.Bookmarks.Count));
            }
        }

        internal int GetRecordCount()
        {
            if (Bookmarks == null) { return 0; }
            return Bookmarks.Count;
        }

        /// <summary>
        /// ...positioniert auf nexten Datensatz
        /// </summary>
        internal void FetchNext()
        {
            // Position only moves while on a record, so it stops at Count, one past the end, and
            // FetchPrevious likewise stops at -1.
            if (this.HasRecord)
                this.Position++;
        }
        /// <summary>
        /// ...positioniert auf vorherigen Datensatz
        /// </summary>
        internal void FetchPrevious()
        {
            if (this.HasRecord)
                this.Position--;
        }

        /// <summary>
        /// Gets Information about the current ordner (tablename + currentBookmark at the moment)
        /// </summary>
        /// <returns></returns>
        internal string GetInfoString()
        {
            return Dataset.GetInfoString();
        }

        internal void FetchFirst()
        {
            // Nothing is checked here; on an empty list HasRecord simply stays false.
            Position = 0;
        }

        internal void FetchLast()
        {
            // On an empty list this gives -1, which leaves HasRecord false.
            Position = Bookmarks.Count - 1;
        }

        /// <summary>
        /// creates a DataTable from Dataset
        /// </summary>
        /// <param name="FieldList"></param>
        /// <returns></returns>
        public DataTable GetDataTable(string[] FieldList)
        {
            DataTable dataTab = new DataTable(Dataset.TableName);

            foreach (string fieldName in FieldList)
            {
                DataColumn dattabCol = dataTab.Columns.Add(fieldName);

                // Column types are only set while a record is current; otherwise, and for unlisted
                // type names, columns keep the DataTable default of string.
                if (this.HasRecord) // wichtig um DataType korrekt zu übergeben, ggf. auf Feld in nested Dataset positionieren
                {
                    switch (Dataset.GetFieldType(fieldName))
                    {
                        case "Float":
                        case "Double":
                            dattabCol.DataType = typeof(double);
                            break;
                        case "Byte":
                        case "AutoInc":
                        case "Integer":
                        case "Smallint":
                        case "Int16":
                        case "Int32":
                            dattabCol.DataType = typeof(int);
                            break;
                        case "Boolean":
                            dattabCol.DataType = typeof(bool);
                            break;
                        case "Date":
                        case "DateTime":
                            dattabCol.DataType = typeof(DateTime);
                            break;
                        case "Blob":
                            // Blob fields whose name starts with "Bild", in any case, become Image
                            // columns; other blobs become object.
                            if (fieldName.StartsWithIgnoreCase("Bild"))
                                dattabCol.DataType = typeof(Image);
                            else
                                dattabCol.DataType = typeof(object);
                            break;
                        default:
                            break;
                    }
                }
            }

            // The caller's position is saved and restored, e.g. Position 3 with 10 bookmarks: the
            // loop walks 0..9, ends at 10, and Position is then set back to 3.
            int SavePos = Position;
            FetchFirst();
            while (HasRecord) // für alle Datensätze der BPTable ....
            {
                BPDataClass DataObj = GetCurrentDataClass();
                DataRow dataRow = dataTab.NewRow();

                foreach (string fieldName in FieldList)
                {
                    // Null fields are left unset, so the row keeps the column default of DBNull.
                    if (!Dataset.IsNull(fieldName))// wert Setzen wenn nicht NULL
                    {
                        // Types that already match the column types are stored as they are;
                        // everything else is stored as its string value, or as the image for
                        // "Bild" fields.
                        switch (Dataset.GetValueObject(fieldName).GetType().Name)
                        {
                            case "Double":
                            case "Int32":
                            case "Boolean":
                            case "Date":
                            case "DateTime":
                                dataRow[fieldName] = Dataset.GetValueObject(fieldName);
                                break;
                            case "DBNull":
                                dataRow[fieldName] = DBNull.Value;
                                break;
                            default:
                                if (fieldName.StartsWithIgnoreCase("Bild"))
                                    dataRow[fieldName] = GetCurrentDataClass().GetImage(fieldName);
                                else
                                    dataRow[fieldName] = Dataset.GetValueString(fieldName);
                                break;
                        }
                    }
                }
                dataTab.Rows.Add(dataRow);
                FetchNext();
            }
            //position restore
            Position = SavePos;
            return dataTab;
        }

        /// <summary>
        /// Erzeugt eine neue BPTable fürs nested Dataset
        /// </summary>
        /// <param name="NestedTableName">Das TableObjekt für das nested Dataset</param>
        /// <returns>Object vom Typ BPTable</returns>
        public BpTable GetNested(string NestedTableName)
        {
            // The new table starts with no bookmarks, so it has no records until LoadBookmarks is
            // called on it.
            return new BpTable(Dataset.GetNestedDataset(NestedTableName));
        }

        /// <summary>
        /// Lädt Bookmarks mit Filteroption, solange die Datensätze den Filterwerten entsprechen
        /// </summary>
        /// <param name="indexField1">IndexFeldName1</param>
        /// <param name="value1">Typisierter Wert für Index1 auf den Hin gefiltert werden soll</param>
        /// <param name="indexField2">IndexFeldName2</param>
        /// <param name="value2">Typisierter Wert für Index2 auf den Hin gefiltert werden soll</param>
        /// <param name="indexField3">IndexFeldName3</param>
        /// <param name="value3">Typisierter Wert für Index3 auf den Hin gefiltert werden soll</param>
        /// <param name="indexField4">IndexFeldName4</param>
        /// <param name="value4">Typisierter Wert für Index4 auf den Hin gefiltert werden soll</param>
        public void LoadBookmarks(string indexField1, object value1, string indexField2, object value2, string indexField3, object value3, string indexField4, object value4)
        {
            // Equals: Type has to fit, so try casting

            if (value1 != null)
                value1 = Convert.ChangeType(value1, Dataset.GetValueObject(indexField1).GetType());

            // Filter values are converted to the runtime type of the field in the current record
            // so that Equals compares like types, e.g. an int 5 against a stored Int16 5; a value
            // that cannot be converted throws.
            if (indexField2 != string.Empty && value2 != null)
                value2 = Convert.ChangeType(value2, Dataset.GetValueObject(indexField2).GetType());

            if (indexField3 != string.Empty && value3 != null)
                value3 = Convert.ChangeType(value3, Dataset.GetValueObject(indexField3).GetType());

            if (indexField4 != string.Empty && value4 != null)
                value4 = Convert.ChangeType(value4, Dataset.GetValueObject(indexField4).GetType());

            // Reading starts at the dataset's current record and stops at the first record that
            // fails a filter or at EOF, so the dataset must already stand on the first match with
            // matching records together. Bookmarks are appended, not cleared, and an empty field
            // name turns that filter off.
            while (!Dataset.EOF &&
                    (indexField1 == string.Empty || Dataset.GetValueObject(indexField1).Equals(value1)) &&
                    (indexField2 == string.Empty || Dataset.GetValueObject(indexField2).Equals(value2)) &&
                    (indexField3 == string.Empty || Dataset.GetValueObject(indexField3).Equals(value3)) &&
                    (indexField4 == string.Empty || Dataset.GetValueObject(indexField4).Equals(value4)))
            {
                this.Bookmarks.Add(Dataset.GetBookmark());
                Dataset.FetchNext();
            }
        }
        #endregion

    }


}
