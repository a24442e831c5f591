/*
 * Wraps one table of the host data layer in an abstract base class. It holds the application
 * object, the table name and one dataset, and routes cursor moves, typed field reads and writes,
 * key lookups, ranges, filters and image fields through that single dataset. The dataset comes
 * either from the constructor that takes one, or from InitDataset, LoadDataset, GetNextFreeValue
 * or SetRange, which look up the table's dataset info by name and create it. Most other members
 * use _dataset directly and expect one of those paths to have run first. Range, filter and key
 * methods change the selected index and the cursor, so later Fetch calls walk whatever state they
 * leave behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BpNT;
using System.Security.Cryptography;
using System.Drawing;
using BraroTro;

namespace BpApplication
{
    /// <summary>
    /// Subclasses get the shared dataset state through the protected fields; all public members act
    /// on the one dataset held in _dataset.
    /// </summary>
    public abstract class BPBaseDataset
    {
        #region public interface  

       
        #region Constructors
        /// <summary>
        /// Every field and cursor call goes through this dataset; it stays null after the
        /// table-name constructor until a creating method runs.
        /// </summary>
        protected BpNT.AutoDataSet _dataset;
        /// <summary>
        /// Metadata looked up from the application by _tableName; it is looked up again whenever a
        /// dataset is created here.
        /// </summary>
        protected BpNT.AutoDataSetInfo _datasetInfo;
        protected BpNT.Application _bpApp;
        public string ConnectionName;

        internal AutoDataSet GetAutoDataSet()
        {
            return _dataset;
        }
        protected String _tableName = string.Empty;
        /// <summary>
        /// Leaves _bpApp null, so MandPath answers with an empty string, and no dataset can be
        /// created until a subclass sets the application.
        /// </summary>
        public BPBaseDataset()
        {
            ConnectionName = string.Empty;
        }
        /// <summary>
        /// Only stores the application and table name; _dataset stays null, so members that use it
        /// without creating it first will fail until InitDataset, LoadDataset or another creating
        /// method has run.
        /// </summary>
        public BPBaseDataset(BpNT.Application BPApp, String TableName, string ConnectionName)
            : this()
        {
            this.ConnectionName = ConnectionName;
            _bpApp = BPApp;
            _tableName = TableName;
            _dataset = null;
            _datasetInfo = null;
        }
        /// <summary>
        /// Adopts an already created dataset and reads the application and table name back from it.
        /// It does not chain to the parameterless constructor, so ConnectionName stays null here
        /// instead of empty.
        /// </summary>
        public BPBaseDataset(BpNT.AutoDataSet Dataset)
        {
            _bpApp = (Application)Dataset.Application;
            _tableName = Dataset.Name;
            _dataset = Dataset;
            _datasetInfo = _bpApp.DataSetInfos[_tableName];
        }

        #endregion

        protected void InitDataset()
        {
            // Creates the dataset only when none exists, so repeated calls keep the current
            // cursor, range and filter.
            if (_dataset is null)
            {
                _datasetInfo = _bpApp.DataSetInfos[_tableName];
                _dataset = _datasetInfo.CreateDataSet();
            }
        }
        public DataSetState State { get { return _dataset.State; } }
        public string Name { get { return _dataset.Name; } }
        /// <summary>
        /// gibt den Pfad im das Verzeichniss, in dem M+ liegt zurück
        /// </summary>
        public string MandPath
        {
            get
            {
                // Guards the parameterless constructor's case, where no application object is set.
                if (_bpApp is not null)
                    return _bpApp.MandPfad;
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Unlike InitDataset, this always replaces the dataset with a fresh one, dropping any
        /// range, filter or position. It then moves to the first record and returns the new
        /// dataset's record count.
        /// </summary>
        public int LoadDataset()
        {
            _datasetInfo = _bpApp.DataSetInfos[_tableName];
            _dataset = _datasetInfo.CreateDataSet();
            _dataset.First();
            return _dataset.RecordCount;
        }
        public bool FetchFirst()
        {
            _dataset.First();
            return true;
        }
        /// <summary>
        /// Returns false only when the cursor is already at Eof. From the last record it still
        /// moves and returns true while landing on Eof, so a loop has to check EOF after each move
        /// as well.
        /// </summary>
        public bool FetchNext()
        {
            if (_dataset.Eof)
                return false;
            else
            {
                _dataset.Next();
                return true;
            }
        }
        /// <summary>
        /// Returns false whenever Eof is set; otherwise it jumps to the last record.
        /// </summary>
        public bool FetchLast()
        {
            if (_dataset.Eof)
                return false;
            else
            {
                _dataset.Last();
                return true;
            }
        }
        /// <summary>
        /// Mirrors FetchNext at the other end: it returns false only when Bof is already set before
        /// the move.
        /// </summary>
        public bool FetchPrevious()
        {
            if (_dataset.Bof)
                return false;
            else
            {
                _dataset.Prior();
                return true;
            }
        }
        public int GetRecordCount()
        {
            return _dataset.RecordCount;
        }

        public AutoDataSet GetCurrent()
        {
            return _dataset;
        }
        /// <summary>
        /// At Eof there is no current record to mark, so an empty string is returned instead of the
        /// dataset's bookmark.
        /// </summary>
        public string GetBookmark()
        {
            if (!_dataset.Eof)
            {
                return _dataset.Bookmark;
            }
            else
                return string.Empty;
        }
        public int GetId()
        {
            // Scans the fields for one whose Info is "ID", then reads the field named "ID" as an
            // integer; when no field's Info matches, the result is -1.
            foreach (AutoField field in _dataset.Fields)
            {
                if (field.Info == "ID")
                    return _dataset.Fields["ID"].AsInteger;
            }
            return -1;
        }
        public string GetInfoString()
        {
            return _dataset.GetInfoString();
        }

        public bool EOF { get { return _dataset.Eof; } }
        /// <summary>
        /// Setzt einen Index-Range
        /// </summary>
        public void SetRange(string IndexName, string FieldName, object MinVal, object MaxVal)
        {
            // Creates the dataset on demand and then builds a one-field range on the chosen index.
            // The order matters: each field write after SetRangeStart or SetRangeEnd sets that
            // bound, and KeyFieldCount = 1 limits both bounds to the first key field.
            if (_dataset is null)
                LoadDataset();
            _dataset.Indices[IndexName].Select();
            _dataset.SetRangeStart();
            _dataset.Fields[FieldName].Value = MinVal;
            _dataset.KeyFieldCount = 1;
            _dataset.SetRangeEnd();
            _dataset.Fields[FieldName].Value = MaxVal;
            _dataset.KeyFieldCount = 1;
            _dataset.ApplyRange();
            // Moves to the first record inside the new range.
            _dataset.First();
        }
        /// <summary>
        /// Löscht alle gesetzten Ranges, das Dataset ist wieder "frei"
        /// </summary>
        public void CancelRange()
        {
            // CancelRange is only called when a range is active.
            if (_dataset.IsRanged())
                _dataset.CancelRange();

        }
        public int RecordCount
        {
            get { return _dataset.RecordCount; }
        }
        public bool Filtered
        {
            get { return _dataset.Filtered; }
            set { _dataset.Filtered = value; }
        }
        public void EditRecord()
        {
            _dataset.Edit();
        }
        public void LockTable()
        {
            // Takes a write lock on the whole table; UnlockTable releases it.
            _dataset.LockTable(dbLockType.dbLockWrite);
        }
        public void UnlockTable()
        {
            // Any exception from the unlock is discarded, so calling this without a lock, or a
            // failing unlock, gives no signal.
            try
            {
                _dataset.UnLockTableAll();
            }
            catch
            { }
        }
        
        /// <summary>
        /// Diese Funktion findet den nächsten freien Wert für ein Feld in Abhängigkeit von den inhalten der Felder vorher
        /// </summary>
        /// <param name="HostField">Das zu untersuchende Feld</param>
        /// <param name="IndexName">Der gewünschte Schlüssel</param>
        /// <param name="Praefix">Der Präfix des gesuchten Wertes im Feld</param>
        /// <param name="InitalNumber">Die Nummer, ab der gesucht werden soll</param>
        public int GetNextFreeValue(string HostField, string IndexName, string Praefix, int InitalNumber, bool UseLeadingZeros, int digits)
        {
            // Creates the dataset inline like InitDataset and keeps an existing one together with
            // its cursor.
            if (_dataset is null)
            {
                _datasetInfo = _bpApp.DataSetInfos[_tableName];
                _dataset = _datasetInfo.CreateDataSet();
            }
            // Probes the keys Praefix plus number upward from InitalNumber with GotoKey. Each hit
            // raises the number and rebuilds the search key; the first key not found ends the
            // loop. Example without leading zeros: Praefix "K" and InitalNumber 5, where "K5" and
            // "K6" exist, probe "K5", "K6" and then "K7". "K7" is missing, so the result is 7, the
            // number without its prefix.
            _dataset.Indices[IndexName].Select();
            _dataset.SetKey();
            int n = InitalNumber;
            // With UseLeadingZeros the number text is padded by FillupLeft using digits; otherwise
            // it is the plain number.
            var num = !UseLeadingZeros ? n.ToString() : n.ToString().FillupLeft("0", digits);
            _dataset.Fields[HostField].AsString = Praefix + num;
            while (_dataset.GotoKey())
            {
                n++;
                num = !UseLeadingZeros ? n.ToString() : n.ToString().FillupLeft("0", digits);
                // SetKey comes before every key write, so each new candidate replaces the previous
                // search key before the next GotoKey.
                _dataset.SetKey();
                _dataset.Fields[HostField].AsString = Praefix + num;
            }
            return n;
        }
      

        
        
        internal void SetText(string FieldName, string Value)
        {
            // Writes through Text rather than AsString, matching how GetValueText reads the field.
            _dataset.Fields[FieldName].Text = Value;
        }
        public string GetValueString(string FieldName)
        {
            // Field names are matched case-insensitively against "globalinfo", which is answered
            // from the dataset's info string instead of a field.
            if (FieldName.ToLower() == "globalinfo")
                return _dataset.GetInfoString();
            else {
                // Blob fields are read through Text; all other field types use AsString.
                if (_dataset.Fields[FieldName].FieldType == "Blob")
                    return _dataset.Fields[FieldName].Text;
                else
                    return _dataset.Fields[FieldName].AsString;
            }
                  
        }
        public string GetValueText(string FieldName)
        {
            if (FieldName.ToLower() == "globalinfo")
                return _dataset.GetInfoString();
            else
                return _dataset.Fields[FieldName].Text;
        }
        /// <summary>
        /// Returns the raw Value with no null or type handling, unlike GetValue.
        /// </summary>
        public object GetValueObject(string FieldName)
        {
            if (FieldName.ToLower() == "globalinfo")
                return _dataset.GetInfoString();
            else
                return _dataset.Fields[FieldName].Value;
        }
        public double GetValueFloat(string FieldName)
        {
            return Convert.ToDouble(_dataset.Fields[FieldName].AsFloat);
        }
        public bool GetValueBoolean(string FieldName)
        {
            return _dataset.Fields[FieldName].AsBoolean;
        }
        public decimal GetValueDecimal(string FieldName)
        {
            // The currency value is converted to decimal, the type SetValueAsCurrency takes.
            return Convert.ToDecimal(_dataset.Fields[FieldName].AsCurrency);
        }
        public DateTime GetValueDateTime(string FieldName)
        {
            return _dataset.Fields[FieldName].AsDateTime;
        }
        public int GetValueInteger(string FieldName)
        {
            return _dataset.Fields[FieldName].AsInteger;
        }
        public Object GetValue(string FieldName)
        {
            if (FieldName.ToLower() == "globalinfo")
                return _dataset.GetInfoString();
            else
            {
                // Image fields yield null when empty and otherwise their raw Value, with no text
                // conversion.
                if (IsImage(FieldName))
                {
                    if (_dataset.Fields[FieldName].IsNull)
                        return null;
                    else
                        return _dataset.Fields[FieldName].Value;
                }
                else
                {
                    // For all other fields, null is returned before any type checks, so callers
                    // get null rather than an empty text or value.
                    if (_dataset.Fields[FieldName].IsNull)
                        return null;
                    // The StringList check uses FieldInfo.FieldType, while the Blob and Bytes
                    // checks use the field's own FieldType; the two type notions are tested
                    // separately.
                    if (_dataset.Fields[FieldName].FieldInfo.FieldType == "StringList")

                        return _dataset.Fields[FieldName].Text;
                    else
                        if (_dataset.Fields[FieldName].FieldType == "Blob")
                    {
                        // A Blob with null Text falls back to its raw Value.
                        if (_dataset.Fields[FieldName].Text is not null)
                            return _dataset.Fields[FieldName].Text;
                        else
                            return _dataset.Fields[FieldName].Value; //damit die anderen OK sind, wenn ein Blob evtl. leer ist
                    }
                    else
                        if (_dataset.Fields[FieldName].FieldType == "Bytes" && _dataset.Fields[FieldName].FieldInfo.FieldType == "Array")
                    {
                        List<string> bytes = new();
                        // The value is enumerated dynamically, and each element is cast to byte
                        // before it is turned into text.
                        dynamic test = _dataset.Fields[FieldName].Value;
                        foreach (dynamic item in test)
                        {
                            var value = (byte)item;
                            bytes.Add(value.ToString());
                        }
                        return bytes;
                    }
                    else
                        return _dataset.Fields[FieldName].Value;
                }
            }
        }
        public void SetValueAsString(string FieldName, string Value)
        {
            _dataset.Fields[FieldName].AsString = Value;
        }
        public void SetValueAsFloat(string FieldName, double Value)
        {
            _dataset.Fields[FieldName].AsFloat = Value;
        }
        public void SetValueAsInteger(string FieldName, int value)
        {
            _dataset.Fields[FieldName].AsInteger = value;
        }
        public void SetValueAsBoolean(string FieldName, bool Value)
        {
            _dataset.Fields[FieldName].AsBoolean = Value;
        }
        public void SetValueAsCurrency(string FieldName, decimal Value)
        {
            _dataset.Fields[FieldName].AsCurrency = Value;
        }
        public void SetValueAsDateTime(string FieldName, DateTime Value)
        {
            _dataset.Fields[FieldName].AsDateTime = Value;
        }
        public void SetValueAsVariant(string FieldName, Object Value)
        {
            // Both null and DBNull.Value are written as DBNull into Value, bypassing AsVariant.
            if (Value is null || Value == DBNull.Value)
                _dataset.Fields[FieldName].Value = DBNull.Value;
            else
                _dataset.Fields[FieldName].AsVariant = Value;
        }
        
        /// <summary>
        /// Handles null and DBNull like SetValueAsVariant.
        /// </summary>
        public void SetValue(string FieldName, object Value)
        {
            if (Value is null || Value == DBNull.Value)
                _dataset.Fields[FieldName].Value = DBNull.Value;
            else
            {
                // Fields whose info type is "Info" take the value's ToString text, so 42 is stored
                // as "42"; all other fields take it as a variant.
                if (_dataset.Fields[FieldName].FieldInfo.FieldType == "Info")
                    _dataset.Fields[FieldName].AsString = Value.ToString();
                else
                    _dataset.Fields[FieldName].AsVariant = Value;
            }
        }
        public int GetFieldLength(string FieldName)
        {
            // Reports the size from the field's definition, not the length of the current value.
            return _dataset.Fields[FieldName].FieldInfo.Size;
        }
        public AutoImage GetImage(string FieldName)
        {
            // Returns the field's image edit object; LoadImageAsLink and GetImageLink work on the
            // same kind of object.
            return (AutoImage)_dataset.Fields[FieldName].GetEditObject(BpNT.EditTyp.etImage);
        }
        public BpNT.AutoRichText GetRichText(string FieldName)
        {
            return (AutoRichText)_dataset.Fields[FieldName].GetEditObject(BpNT.EditTyp.etRichText);
        }
        public string GetFieldInfoType(string FieldName)
        {
            // Reports "globalinfo" as "String", matching the info string GetValue returns for it.
            if (FieldName.ToLower() == "globalinfo")
                return "String";
            else
                return _dataset.Fields[FieldName].FieldInfo.FieldType;
        }
        public string GetFieldType(string FieldName)
        {
            // Same special case as GetFieldInfoType, but other fields report the field's own
            // FieldType instead of the definition's.
            if (FieldName.ToLower() == "globalinfo")
                return "String";
            else
                return _dataset.Fields[FieldName].FieldType;
        }
        public AutoFieldInfo GetFieldInfo(string FieldName)
        {
            return _dataset.Fields[FieldName].FieldInfo;
        }
        /// <summary>
        /// Ein Hash für ein Bild erzeugen
        /// </summary>
        /// <returns>Den Hash des Bildes</returns>
        public string GetImageHash(string FieldName)
        {
            // Returns an empty string for a non-image field, for an empty image field, and for any
            // exception thrown along the way.
            try
            {
                if (IsImage(FieldName))
                {
                    if (!_dataset.Fields[FieldName].IsNull)
                    {
                        //erstmal schauen, ob es ein Link ist
                        var editObject = (AutoImage)_dataset.Fields[FieldName].GetEditObject(BpNT.EditTyp.etImage);
                        // A linked image is hashed from the file named by LinkFileName, not from
                        // the stored field value.
                        if (editObject.LinkFileName is not null)
                        {
                            return BraroTro.Utility.GetFileHash(editObject.LinkFileName);
                        }

                        // Otherwise the stored Value is cast with as, which gives null when it is
                        // not a byte array; the result is then handed to CreateHash.
                        return BraroTro.Utility.CreateHash(_dataset.Fields[FieldName].Value as byte[]);
                    }
                    else
                        return string.Empty;
                }
                else
                    return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        public bool IsImage(string FieldName)
        {
            if (FieldName.ToLower() == "globalinfo")
                return false;
            else
                return _dataset.Fields[FieldName].FieldInfo.Art == FeldDefArt.fdaBild;
        }
        public bool IsNull(string FieldName)
        {
            if (FieldName.ToLower() == "globalinfo")
                return false;
            // The checks short-circuit, so Value and IsNull are only read when the field lookup
            // returned an object.
            return _dataset.Fields[FieldName] == null || _dataset.Fields[FieldName].Value == null || _dataset.Fields[FieldName].IsNull;
        }

        public bool IsRanged()
        {
            return _dataset.IsRanged();
        }
        /// <summary>
        /// Ein Filter anhand eines Index und bis zu vier Feldern setzen
        /// Der Kommplette Index wird benutzt
        /// </summary>
        /// <param name="IndexName">En Index des Datensatzes</param>
        /// <param name="FieldName1">Name des Feldes 1</param>
        /// <param name="Value1">Wert für das Feld 1</param>
        /// <param name="FieldName2">Name des Feldes 2</param>
        /// <param name="Value2">Wert für das Feld 2 </param>
        /// <param name="FieldName3">Name des Feldes 3</param>
        /// <param name="Value3">Wert für das Feld 3</param>
        /// <param name="FieldName4">Name des Feldes 4</param>
        /// <param name="Value4">Wert für das Feld 4</param>
        /// <returns>True, wenn gefunden, sonst false</returns>
        public bool SetFilter(string IndexName, string FieldName1, object Value1)
        { return SetFilter(IndexName, FieldName1, Value1, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty); }
        /// <summary>
        /// Fills the unused field slots with empty names, which the full overload uses to decide
        /// how many key fields take part.
        /// </summary>
        public bool SetFilter(string IndexName, string FieldName1, object Value1, string FieldName2, object Value2)
        { return SetFilter(IndexName, FieldName1, Value1, FieldName2, Value2, string.Empty, string.Empty, string.Empty, string.Empty); }
        public bool SetFilter(string IndexName, string FieldName1, object Value1, string FieldName2, object Value2, string FieldName3, object Value3)
        { return SetFilter(IndexName, FieldName1, Value1, FieldName2, Value2, FieldName3, Value3, string.Empty, string.Empty); }
        public bool SetFilter(string IndexName, string FieldName1, object Value1, string FieldName2, object Value2, string FieldName3, object Value3, string FieldName4, object Value4)
        {
            // An empty index name counts as success and leaves the dataset untouched.
            if (IndexName == string.Empty) return true;
            // Selects the index, enters key mode and opens the key for editing before any key
            // values are written.
            _dataset.Indices[IndexName].Select();
            _dataset.SetKey();

            _dataset.EditKey();
            // The key length is set by the first empty name among the field names. For example,
            // FieldName2 "A" with an empty FieldName3 gives 2, even when FieldName4 is set.
            if (FieldName2 == string.Empty)
                _dataset.KeyFieldCount = 1;
            else
                if (FieldName3 == string.Empty) _dataset.KeyFieldCount = 2;
                else
                    if (FieldName4 == string.Empty) _dataset.KeyFieldCount = 3;
                    else
                        _dataset.KeyFieldCount = 4;

            // Values are written through the index's IndexFields, not through the dataset's
            // Fields.
            _dataset.Indices[IndexName].IndexFields[FieldName1].AsVariant = Value1;

            if (FieldName2 != string.Empty) _dataset.Indices[IndexName].IndexFields[FieldName2].AsVariant = Value2;
            if (FieldName3 != string.Empty) _dataset.Indices[IndexName].IndexFields[FieldName3].AsVariant = Value3;
            if (FieldName4 != string.Empty) _dataset.Indices[IndexName].IndexFields[FieldName4].AsVariant = Value4;

            // The result is GotoKey's, so true means a record with exactly this key was reached.
            return _dataset.GotoKey();
        }
        /// <summary>
        /// Einen Filter anhand des angegebenen Filterstrings setzen
        /// </summary>
        /// <param name="Filter">Filterstring</param>
        public void SetFilterFree(string Filter)
        {
            // The filter text is assigned before filtering is switched on; the cursor then moves
            // to the first record that passes.
            _dataset.Filter = Filter;
            _dataset.Filtered = true;
            _dataset.First();
        }
        /// <summary>
        /// Setzt einen Range über ein WildCard
        /// </summary>
        /// <param name="Index">Der gewünschte Index</param>
        /// <param name="Filter">Der Ausdruck, {A,B} | {A*,B*}, ? ist das Fragezeichen</param>
        public void SetWildcardRange(string Index, string Filter)
        {
            // Selects the index first, because the wildcard pattern is matched against the
            // selected index.
            _dataset.Indices[Index].Select();
            _dataset.WildcardRange(Filter);
            _dataset.First();
        }
        /// <summary>
        /// Setzt einen Range für genau ein Feld über einen Index, wenn der Wert mit ? beginnt, dann wird ein Wildcard gesetzt
        /// </summary>
        public bool SetRangeFilter(string IndexName, string FieldName1, object Value1)
        {
            // Passing null as the maximum lets the full overload use Value1 as both bounds.
            return SetRangeFilter(IndexName, FieldName1, Value1, null);
        }
        //Setzt einen Range für genau ein Feld über einen Index
        public bool SetRangeFilter(string IndexName, string FieldName1, object Value1, object Value2)
        {
            // The empty second field name limits the range to one field.
            return SetRangeFilter(IndexName, FieldName1, Value1, Value2, string.Empty, null, null);
        }
        /// <summary>
        /// Setzt einen Range für ein oder zwei Felder über einen Index
        /// </summary>
        /// <param name="IndexName">Name des Index</param>
        /// <param name="FieldName1">Name des ersten Feldes</param>
        /// <param name="Value1">Minimalwert des ersten Feldes</param>
        /// <param name="Value2">Maximalwert des ersten Feldes</param>
        /// <param name="FieldName2">Name des zweiten Feldes</param>
        /// <param name="Value3">Minimalwert des zweiten Feldes</param>
        /// <param name="Value4">Maximalwert des zweiten Feldes</param>
        /// <returns>True wenn ein Range gesetzt wurde, sonst False</returns>
        public bool SetRangeFilter(string IndexName, string FieldName1, object Value1,
            object Value2, string FieldName2, object Value3, object Value4)
        {
            // Only the text of Value1 decides the wildcard case. When it starts with "?", the
            // whole text goes to WildcardRange, every other argument is ignored, and true is
            // returned without checking IsRanged.
            string Val = (Value1 ?? string.Empty).ToString();
            //wenn das Feld mit einem "?" beginnt, dann ein Wildcard draus machen, der zweite Wert ist egal
            if (Val.StartsWith("?", StringComparison.Ordinal))
            {
                _dataset.Indices[IndexName].Select();
                _dataset.WildcardRange(Val);
                _dataset.First();
                return true;
            }
            _dataset.Indices[IndexName].Select();
            // Null defaults: Value1 becomes empty and a missing Value2 becomes Value1. A single
            // string value "AB" therefore ranges from "AB" to "ABZZZZZ".
            if (Value1 is null) Value1 = string.Empty;
            if (Value2 is null) Value2 = Value1;

            //Überprüfung auf leere Strings
            object RealValue1, RealValue2,
            RealValue3 = null, RealValue4 = null;
            int numberOfFields = 1;

            //prüfen, welche Werte; falsche Werte werden dann entsprechend angepasst
            GetRangeFilterValues(FieldName1, Value1, Value2, out RealValue1, out RealValue2);

            // The second field takes part only when FieldName2 is non-empty; null Value3 or Value4
            // are turned into empty strings by GetRangeFilterValues.
            if (FieldName2 is not null && !(FieldName2 == string.Empty))
            {
                numberOfFields = 2;
                GetRangeFilterValues(FieldName2, Value3, Value4, out RealValue3, out RealValue4);
            }

            // The start bound uses the first field, plus the second if present; KeyFieldCount is
            // raised to match.
            _dataset.SetRangeStart();
            _dataset.Fields[FieldName1].AsVariant = RealValue1;
            _dataset.KeyFieldCount = 1;
            if (numberOfFields > 1)
            {
                _dataset.Fields[FieldName2].AsVariant = RealValue3;
                _dataset.KeyFieldCount = 2;
            }

            _dataset.SetRangeEnd();
            // Boolean fields get no end value written, and the second field's end value is written
            // only when Value4 was given.
            if (RealValue2.GetType() != typeof(bool)) _dataset.Fields[FieldName1].AsVariant = RealValue2;
            if (Value4 is not null && numberOfFields > 1 && RealValue4.GetType() != typeof(bool))
                _dataset.Fields[FieldName2].AsVariant = RealValue4;
            _dataset.ApplyRange();
            // Returns whether the dataset reports a range after ApplyRange.
            return _dataset.IsRanged();
        }

        /// <summary>
        /// Private Funktion zum Ermitteln der richtigen Werte in Abhängigkeit vom eingestellten Indexfeldtyp, vor allem für Strings
        /// </summary>
        /// <param name="FieldName1">Der Name des Feldes</param>
        /// <param name="Value1">Der Minimumwert</param>
        /// <param name="Value2">Der MAximumwert</param>
        /// <param name="value1">Der angepasste Minimumwert</param>
        /// <param name="value2">Der angepasste Maximumwert</param>
        private void GetRangeFilterValues(string FieldName1, object Value1, object Value2, out object value1, out object value2)
        {
            // Nulls become empty strings. An empty bound then turns into that type's lowest or
            // highest value, and any other value is converted to the field's type.
            if (Value1 is null) Value1 = string.Empty;
            if (Value2 is null) Value2 = string.Empty;
            switch (_dataset.Fields[FieldName1].FieldType)
            {
                case "String":
                    value1 = Value1.ToString();
                    // "ZZZZZ" is appended to the maximum, so keys that start with it, such as
                    // "ABC" for a maximum of "AB", fall inside the range.
                    value2 = Value2.ToString() + "ZZZZZ";
                    break;
                case "Date":
                case "DateTime":
                    // Empty date bounds become DateTime.MinValue and DateTime.MaxValue.
                    value1 = Value1.ToString() == string.Empty ? DateTime.MinValue : Convert.ToDateTime(Value1);
                    value2 = Value2.ToString() == string.Empty ? DateTime.MaxValue : Convert.ToDateTime(Value2);
                    break;
                case "Float":
                    // An empty minimum becomes 0.0, so negative values fall below it; an empty
                    // maximum becomes double.MaxValue.
                    value1 = Value1.ToString() == string.Empty ? 0.0 : Convert.ToDouble(Value1);
                    value2 = Value2.ToString() == string.Empty ? double.MaxValue : Convert.ToDouble(Value2);
                    break;
                case "Integer":
                case "AutoInc":
                    // Bounds are written as long values; an empty maximum becomes int.MaxValue
                    // widened to long.
                    value1 = Value1.ToString() == string.Empty ? 0L : Convert.ToInt64(Value1);
                    value2 = Value2.ToString() == string.Empty ? (long)int.MaxValue : Convert.ToInt64(Value2);
                    break;
                case "Boolean":
                    // Non-bool values are lowercased and parsed by Convert.ToBoolean, so only
                    // "true" or "false" texts pass; an empty value from a null throws
                    // FormatException.
                    if (Value1.GetType() == typeof(bool))
                        value1 = (bool)Value1;
                    else
                        value1 = Convert.ToBoolean(Value1.ToString().ToLower());
                    if (Value2.GetType() == typeof(bool))
                        value2 = (bool)Value2;
                    else
                        value2 = Convert.ToBoolean(Value2.ToString().ToLower());
                    break;
                default:
                    // Unknown field types are treated like strings, including the "ZZZZZ" suffix
                    // on the maximum.
                    value1 = Value1.ToString();
                    value2 = Value2.ToString() + "ZZZZZ";
                    break;
            }
        }
        public void SetSatzDatum(DateTime DateCreated, string UserCreated, DateTime DateEdited, string UserEdited)
        {
            _dataset.SetSatzDatum(DateCreated, UserCreated, DateEdited, UserEdited);
        }
        public void LoadImage(string FieldName, string PicFile)
        {
            // Loads the picture file into the field itself, unlike LoadImageAsLink, which stores
            // only the file name.
            _dataset.Fields[FieldName].LoadImage(PicFile);
        }
        public void LoadImageAsLink(string FieldName, string PicFile)
        {
            // Sets the link on the image edit object and saves it, so the field refers to the file
            // instead of holding its content.
            var editObject = (AutoImage)_dataset.Fields[FieldName].GetEditObject(BpNT.EditTyp.etImage);
            editObject.LinkFileName = PicFile;
            editObject.Save();
        }
        public string GetImageLink(string FieldName)
        {
            var editObject = (AutoImage)_dataset.Fields[FieldName].GetEditObject(BpNT.EditTyp.etImage);
            // A missing link is reported as an empty string, never as null.
            if (editObject.LinkFileName is null)
                return string.Empty;
            else
                return editObject.LinkFileName;
        }
        public void RemovePicture(string FieldName)
        {
            // Clears the field's content; for a linked image it also drops the link held by that
            // field.
            _dataset.Fields[FieldName].Clear();
        }
        #endregion

    }
}
