/*
 * Wraps a COM dataset for navigation, key lookups and editing, and returns positioned records as
 * BPDataClass objects built from the wrapper. Nested datasets keep a link to their parent. Edit
 * and CreateNew first put each ancestor into edit mode, and Post, Delete and DeleteAlle post the
 * nested data and then each ancestor up the chain. Lookups select an index, call SetKey, assign
 * the key fields as strings and then call GotoKey or GotoNearest, with InitDataset called before
 * each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BpNT;
using System.IO;
using WorkflowData;

namespace BpApplication
{
    public class BPDataset : BPBaseDataset
    {
        /// <summary>
        /// Aktuelle Dataclass.
        /// </summary>
        public BPDataClass CurrentDataClass { get; set; }

        /// <summary>
        /// True only for wrappers made by GetNestedDataset, and it switches on the parent
        /// propagation in the edit methods.
        /// </summary>
        public Boolean IsNested { get; set; }

        public BPDataset ParentDataset { get; set; }

        /// <summary>
        /// Set from LoadDataset's return value by the table-name constructor and to 0 by the
        /// others.
        /// </summary>
        public int RecordCountFilter { get; set; }

        public string TableName { get { return _dataset.Name; } }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public BPDataset()
        {
            IsNested = false;
            ParentDataset = null;
            RecordCountFilter = 0;
        }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="BpApp">Zeiger auf Büro+ Anwendung.</param>
        /// <param name="TableName">Name der Tabelle.</param>
        public BPDataset(Application BpApp, string TableName, string ConnectionName)
            : base(BpApp, TableName, ConnectionName)
        {
            IsNested = false;
            ParentDataset = null;
            RecordCountFilter = this.LoadDataset();
        }

        public BPDataset(AutoDataSet Dataset)
            : base(Dataset)
        {
            IsNested = false;
            ParentDataset = null;
            RecordCountFilter = 0;
        }

        public BPDataset GetNestedDataset(string NestedTableName)
        {
            // Each call returns a new wrapper around the named nested dataset. It shares this
            // instance's application reference and records this instance as its parent.
            var Dataset = new BPDataset()
            {
                _dataset = _dataset.NestedDataSets[NestedTableName],
                _tableName = NestedTableName,
                _bpApp = _bpApp,
                IsNested = true,
                ParentDataset = this
            };
            return Dataset;
        }

        public BPDataClass CreateCurrentDataClass()
        {
            // At end of data there is no record, so CurrentDataClass is reset to null rather than
            // left pointing at an earlier one.
            if (!this._dataset.Eof)
            {
                CurrentDataClass = new BPDataClass(this);
                return CurrentDataClass;
            }

            CurrentDataClass = null;
            return null;
        }

        public void CreateNew()
        {
            // The parent's Edit is itself recursive, so every ancestor of a nested dataset enters
            // edit mode before the append.
            if (this.IsNested)
            {
                this.ParentDataset.Edit();
            }
            this._dataset.Append();
        }

        public BPDataClass CreateNew2()
        {
            // Unlike CreateNew, this does not put a parent into edit mode.
            this._dataset.Append();

            return new BPDataClass(this);
        }

        public void Edit()
        {
            if (this.IsNested)
            {
                this.ParentDataset.Edit();
            }
            this._dataset.Edit();
        }

        public void Post()
        {
            // Outside edit or insert mode nothing is posted, so a parent's Post does nothing
            // unless Edit or CreateNew put it into edit mode. Example: a grandchild posts, posts
            // its nested data, then its parent posts and recurses on to the grandparent.
            if (_dataset.State == DataSetState.dsEdit || _dataset.State == DataSetState.dsInsert)
            {
                _dataset.Post();

                if (this.IsNested)
                {
                    _dataset.PostNestedDataSet();
                    this.ParentDataset.Post();
                }
            }
        }

        public void Cancel()
        {
            // After the cancel, a nested dataset still calls Post on its parent, which posts only
            // if the parent is in edit or insert mode.
            this._dataset.Cancel();
            if (this.IsNested)
            {
                this.ParentDataset.Post();
            }
        }

        /// <summary>
        /// Löschen des aktuellen Datensatzes
        /// </summary>
        public void Delete()
        {
            this._dataset.Delete();
            if (this.IsNested)
            {
                this._dataset.PostNestedDataSet();
                this.ParentDataset.Post();
            }
        }

        public void DeleteAlle()
        {
            // Only nested datasets act here, and on a top-level dataset the method does nothing.
            if (this.IsNested)
            {
                _dataset.DeleteAll();
                this._dataset.PostNestedDataSet();
                this.ParentDataset.Post();
            }
        }

        public bool SetPositionByBookmark(string Bookmark)
        {
            InitDataset();

            // Any exception raised while assigning the bookmark becomes a false result.
            try
            {
                this._dataset.Bookmark = Bookmark;
            }
            catch
            {
                return false;
            }

            // A bookmark that is accepted but leaves the cursor at end of data also counts as not
            // found.
            return !this._dataset.Eof;
        }

        public bool SetPositionById(int ID)
        {
            InitDataset();

            // Needs an index named "ID" and an ID field, and the number is passed in as its string
            // form.
            _dataset.Indices["ID"].Select();
            this._dataset.SetKey();
            this._dataset.Fields["ID"].AsString = ID.ToString();
            return _dataset.GotoKey();
        }

        public BPDataClass GetRecord(string Bookmark)
        {
            // Returns null when the bookmark cannot be positioned.
            if (!SetPositionByBookmark(Bookmark)) return null;
            return new BPDataClass(this);
        }

        public BPDataClass GetRecord(string HostField, string IndexName, object KeyValue)
        {
            InitDataset();
            _dataset.Indices[IndexName].Select();
            this._dataset.SetKey();
            // Because KeyValue.ToString() is called, a null key throws NullReferenceException.
            // When GotoKey finds no match, the method returns null.
            this._dataset.Fields[HostField].AsString = KeyValue.ToString();
            BPDataClass recData = null;
            if (this._dataset.GotoKey()) recData = new BPDataClass(this);
            return recData;
        }

        public BPDataClass GetRecord(Dictionary<string, object> KeyFieldsValues, string IndexName)
        {
            InitDataset();
            _dataset.Indices[IndexName].Select();
            this._dataset.SetKey();
            // Key fields are filled in the dictionary's enumeration order.
            foreach (string KeyName in KeyFieldsValues.Keys)
            {
                this._dataset.Fields[KeyName].AsString = KeyFieldsValues[KeyName].ToString();
            }
            BPDataClass recData = null;
            if (this._dataset.GotoKey()) recData = new BPDataClass(this);
            return recData;
        }

        public BPDataClass GetRecord(string IndexName, string Field1, object Value1, string Field2, object Value2)
        {
            InitDataset();
            _dataset.Indices[IndexName].Select();
            this._dataset.SetKey();
            this._dataset.Fields[Field1].AsString = Value1.ToString();
            this._dataset.Fields[Field2].AsString = Value2.ToString();
            BPDataClass recData = null;
            if (this._dataset.GotoKey()) recData = new BPDataClass(this);
            return recData;
        }

        public BPDataClass GetNearestRecord(string IndexName, string Field1, object Value1, string Field2, object Value2)
        {
            InitDataset();
            _dataset.Indices[IndexName].Select();
            this._dataset.SetKey();
            this._dataset.Fields[Field1].AsString = Value1.ToString();
            this._dataset.Fields[Field2].AsString = Value2.ToString();
            // The result of GotoNearest is not checked, so a record object is returned even
            // without an exact match, built wherever the cursor stops.
            this._dataset.GotoNearest();
            return new BPDataClass(this);
        }

        public BPDataClass GetNearestRecord(string IndexName, string Field1, object Value1)
        {
            InitDataset();
            _dataset.Indices[IndexName].Select();
            this._dataset.SetKey();
            this._dataset.Fields[Field1].AsString = Value1.ToString();
            this._dataset.GotoNearest();
            return new BPDataClass(this);
        }

        /// <summary>
        /// Liest den Inhalt eines RichText-Feldes im Format RTFNoObjs
        /// in eine Zeichenkette ein und gibt diese Zeichenkette zurück.
        /// </summary>
        /// <param name="fieldName">Name des Feldes.</param>
        /// <returns>RTF-Text oder null.</returns>
        public string GetValueRtf(string fieldName)
        {
            // The as cast yields null when the field's edit object is not rich text, and the
            // method then returns null.
            IAutoRichText richText = _dataset.Fields[fieldName].GetEditObject(BpNT.EditTyp.etRichText) as IAutoRichText;
            if (richText == null)
            {
                return null;
            }

            // The GUID in the name gives each call its own temporary file in the working
            // directory.
            string fileName = Path.Combine(Settings.WorkingDirectory, String.Format("TempRtf_{0}.rtf", Guid.NewGuid().ToString("N")));
            try
            {
                // Saves RTF without embedded objects, covering the whole content rather than a
                // selection, and then reads it back as text.
                richText.SaveToFile(fileName, RichTextOutputFormat.rtofRTFNoObjs, false, false);
                return File.ReadAllText(fileName);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Deletion errors are swallowed so they cannot replace the returned text or an
                // exception from saving or reading.
                try
                {
                    File.Delete(fileName);
                }
                catch
                {
                }

            }
        }
    }
}
