using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using BraroTro;
using ExcelLibrary.SpreadSheet;
using WorkflowData;

namespace WorkflowEngineNS
{
    /// <summary>
    /// class for FlatFile (TXT, CSV and XLS)
    /// </summary>
    public class FlatFile : IDataFile
    {
        #region Enums
        public enum SearchOptionEnum
        {
            Exact,
            Part,
            Begin,
            End
        }
        #endregion

        #region Privates
        DataTable _dataTable;
        int _position;
        #endregion

        #region Public Properties
        /// <summary>Indicates if File Exists</summary>
        public bool FileExists { get; set; }
        /// <summary>Gets or sets the filename.</summary>
        /// <value>The filename.</value>
        public string Filename { get; set; }
        /// <summary>Gets or sets the name of the data.</summary>
        /// <value>The name of the data.</value>
        public string DataName { get; set; }
        /// <summary>Gets or sets the type of the file.</summary>
        /// <value>The type of the file.</value>
        public FileTypeEnum FileType { get; set; }
        /// <summary>Gets or sets the separator for CSV files. (tab for tabstop).</summary>
        /// <value>The separator.</value>
        public string Separator { get; set; }
        /// <summary>Gets or sets the file encoding.</summary>
        /// <value>The file encoding.</value>
        public string FileEncoding { get; set; }
        /// <summary>Gets or sets a value indicating whether to use text qualifiers.</summary>
        /// <value><c>true</c> if [use escape]; otherwise, <c>false</c>.</value>
        public bool UseEscape { get; set; }
        /// <summary>
        /// Aktuelle Position
        /// </summary>
        public int Position { get { return _position; } }
        #endregion

        #region Constructor
        /// <summary>Initializes a new instance of the <see cref="FlatFile"/> class.</summary>
        /// <param name="Filename">The filename.</param>
        /// <param name="FileType">Type of the file.</param>
        /// <param name="DataName">Name of the data.</param>
        public FlatFile(string Filename, FileTypeEnum FileType, string DataName)
            : this(Filename, FileType, DataName, ";")
        {

        }
        /// <summary>Initializes a new instance of the <see cref="FlatFile"/> class.</summary>
        /// <param name="Filename">The filename.</param>
        /// <param name="FileType">Type of the file.</param>
        /// <param name="DataName">Name of the data.</param>
        /// <param name="Separator">The separator.</param>
        public FlatFile(string Filename, FileTypeEnum FileType, string DataName, string Separator)
            : this(Filename, FileType, DataName, Separator, "Default", false)
        {

        }

        /// <summary>
        /// Erstellt ein FlatFle Objekt
        /// </summary>
        /// <param name="Filename">Dateiname</param>
        /// <param name="FileType">Typ (TXT, CSV, XLS)</param>
        /// <param name="DataName">VirtualName</param>
        /// <param name="Separator">Separator für Felder</param>
        /// <param name="FileEncoding">welche Encoding ist zu verwenden</param>
        /// <param name="UseEscape">Textqualifier"</param>
        public FlatFile(string Filename, FileTypeEnum FileType, string DataName, string Separator, string FileEncoding, bool UseEscape = false)
        {
            this.Filename = Filename;
            this.FileType = FileType;
            this.DataName = DataName.ToLower();
            this.Separator = Separator;
            this.FileEncoding = FileEncoding;
            if (this.FileEncoding == String.Empty)
                this.FileEncoding = "Default";

            this.FileExists = false;
            this.UseEscape = UseEscape;
            _dataTable = null;
            _position = 0;


            if (this.Separator.ToLower() == "tab")
                this.Separator = "\t";
            LoadData();
        }
        #endregion

        #region Read functions
        /// <summary>
        /// Ladet Daten in Memory...
        /// </summary>
        private void LoadData()
        {
            switch (FileType)
            {
                case FileTypeEnum.TXT:
                    LoadCsv();
                    break;
                case FileTypeEnum.XLS:
                    LoadXls();
                    break;
                case FileTypeEnum.CSV:
                    LoadCsv(false);
                    break;
                case FileTypeEnum.Virtual:
                    break; // Noting 'virtual is für Dummy Objekte im Designer...
                default:
                    throw new Exception("Ungültiger File Typ");
            }
        }
        /// <summary>
        /// Lädt Textdatei in Memory
        /// Es werden alle Zeilen geladen
        /// Anzahl Werte für Columns werden über erste Zeile bestimmt
        /// </summary>
        /// <param name="ClearUpValues"></param>
        private void LoadCsv(bool ClearUpValues = true)
        {
            if (this.Separator.ToLower() == "tab")
                this.Separator = "\t";

            if (!File.Exists(Filename))
                return;

            int counter = 0;
            try
            {
                Encoding encoding = GetEncoding(this.FileEncoding);
                using (var reader = new StreamReader(Filename, encoding, true))
                {
                    while (!reader.EndOfStream)
                    {
                        string[] values = reader.ReadLine().SplitCsvMode(this.Separator, ClearUpValues);
                        if (_dataTable == null) //initialize table and columns...
                        {
                            _dataTable = new DataTable();
                            foreach (string header in values)
                            {
                                _dataTable.Columns.Add();
                            }
                        }
                        if (values.Count() > _dataTable.Columns.Count)
                            values = values.Take(_dataTable.Columns.Count).ToArray();
                        _dataTable.Rows.Add(values);
                        counter++;
                    }
                    reader.Close();
                }
                FileExists = true;

            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Fehler beim Einlesen der CSV Datei {0}.\r\nFehler in Zeile {1}", Filename, counter), ex);
            }
        }

        /// <summary>
        /// Ermittelt die gewünschte Encoding
        /// </summary>
        /// <param name="FileEncoding">Name der Encoding</param>
        /// <returns>Object</returns>
        public static Encoding GetEncoding(string FileEncoding)
        {
            Encoding encoding = Encoding.Default;
            if (FileEncoding != string.Empty)
            {
                switch (FileEncoding.ToLower())
                {
                    case "default":
                        encoding = Encoding.Default;
                        break;
                    case "ascii":
                        encoding = Encoding.ASCII;
                        break;
                    case "bigendianunicode":
                        encoding = Encoding.BigEndianUnicode;
                        break;
                    case "bigendianunicodenobom":
                        encoding = new UnicodeEncoding(true, false);
                        break;
                    case "unicode":
                        encoding = Encoding.Unicode;
                        break;
                    case "unicodenobom":
                        encoding = new UnicodeEncoding(false, false);
                        break;
                    case "utf32":
                        encoding = Encoding.UTF32;
                        break;
                    case "utf32nobom":
                        encoding = new UTF32Encoding(false, false);
                        break;
                    case "utf7":
                        encoding = Encoding.UTF7;
                        break;
                    case "utf8":
                        encoding = Encoding.UTF8;
                        break;
                    case "utf8nobom":
                        encoding = new UTF8Encoding(false);
                        break;
                    case "ansi":
                        encoding = Encoding.GetEncoding(1252);
                        break;
                    default:
                        int ED = FileEncoding.GetInteger();
                        if (ED > 0)
                        {
                            encoding = Encoding.GetEncoding(ED);
                        }
                        break;
                }
            }

            return encoding;
        }

        /// <summary>
        /// Lädt Excel Datei mit Hilfe von ExcelLibary in Memory
        /// </summary>
        private void LoadXls()
        {
            _dataTable = ReadXlsFile(Filename);
            for (int i = 0; i < _dataTable.Rows.Count; i++)
            {
                var dataRow = _dataTable.Rows[i];
                bool rowEmpty = true;
                for (int j = 0; j < _dataTable.Columns.Count; j++)
                {
                    if (dataRow[j].ToString() != string.Empty)
                    {
                        rowEmpty = false;
                        break;
                    }
                }
                if (rowEmpty)
                {
                    _dataTable.Rows.RemoveAt(i);
                    i--;
                }
            }
            FileExists = true;
        }

        /// <summary>Liest eine XLS DAtei ein.</summary>
        /// <param name="Filename">Dateiname.</param>
        /// <returns>Datatable.</returns>
        public DataTable ReadXlsFile(string Filename)
        {
            Worksheet sheet = Workbook.Load(Filename).Worksheets[0];
            DataTable dataTable = new DataTable(sheet.Name);
            bool isHeader = true; //kenn ich nicht... deshalb erste Zeile ???
            for (int i = sheet.Cells.FirstRowIndex; i <= sheet.Cells.LastRowIndex; i++)
            {
                ExcelLibrary.SpreadSheet.Row row = sheet.Cells.GetRow(i);
                if (isHeader || dataTable.Columns.Count <= row.LastColIndex)
                {
                    for (int j = dataTable.Columns.Count; j <= row.LastColIndex; j++)
                    {
                        dataTable.Columns.Add();
                    }
                }
                DataRow dataRow = dataTable.NewRow();
                for (int j = row.FirstColIndex; j <= row.LastColIndex; j++)
                {
                    ExcelLibrary.SpreadSheet.Cell cell = row.GetCell(j);
                    if (!cell.IsEmpty)
                    {
                        switch (cell.Format.FormatType)
                        {
                            case CellFormatType.Number:
                                dataRow[j] = cell.Value;
                                break;
                            case CellFormatType.Date:
                            case CellFormatType.DateTime:
                                dataRow[j] = cell.DateTimeValue;
                                break;
                            default:
                                dataRow[j] = cell.StringValue;
                                break;
                        }
                    }
                }
                dataTable.Rows.Add(dataRow);
                isHeader = false;
            }
            return dataTable;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Property EOF (Getter Only)
        /// </summary>
        public bool EOF
        {
            get
            {
                if (_dataTable == null)
                    return true;
                return _position >= _dataTable.Rows.Count;
            }
        }

        /// <summary>
        /// Anzahl der Datensätze (bzw. Zeilen)
        /// </summary>
        public int Count
        {
            get
            {
                if (this._dataTable != null)
                    return this._dataTable.Rows.Count;
                return 0;
            }
        }

        /// <summary>
        /// Positioniert auf den Ersten Datensatz(bzw. Zeile)
        /// </summary>
        /// <returns>Success</returns>
        public bool FetchFirst()
        {
            _position = 0;
            return (!EOF);
        }

        /// <summary>
        /// Positioniert auf den nächsten Datensatz(bzw. Zeile)
        /// </summary>
        /// <returns>Success</returns>
        public bool FetchNext()
        {
            _position++;
            return (!EOF);
        }

        /// <summary>
        /// Sucht ein string im spezifizierten Spaltenindex
        /// </summary>
        /// <param name="ColumnIndex">Spaltenindex, in dem gesucht wird.</param>
        /// <param name="SearchString">Suchstring</param>
        /// <param name="Option">Nuancen der Suche</param>
        /// <returns>Success</returns>
        public bool Find(int ColumnIndex, string SearchString, SearchOptionEnum Option)
        {
            bool IsFound = false;
            _position = _dataTable.Rows.Count; //markiert am end

            foreach (DataRow dataRow in _dataTable.Rows)
            {
                string valueToCheck = dataRow[ColumnIndex].ToString();
                switch (Option)
                {
                    case SearchOptionEnum.Begin:
                        if (valueToCheck.StartsWithIgnoreCase(SearchString)) { IsFound = true; }
                        break;
                    case SearchOptionEnum.End:
                        if (valueToCheck.EndsWithIgnoreCase(SearchString)) { IsFound = true; }
                        break;
                    case SearchOptionEnum.Exact:
                        if (valueToCheck.ToLower() == SearchString.ToLower()) { IsFound = true; }
                        break;
                    case SearchOptionEnum.Part:
                        if (valueToCheck.ContainsIgnoreCase(SearchString)) { IsFound = true; }
                        break;
                }
                if (IsFound)
                {
                    _position = _dataTable.Rows.IndexOf(dataRow);
                    break;
                }
            }
            return IsFound;
        }

        /// <summary>
        /// Rückgabe des Strings im bestimmten Spaltenindex
        /// </summary>
        /// <param name="ColumnIndex">Spaltenindex</param>
        /// <returns>Daten</returns>
        public string GetText(int ColumnIndex)
        {
            if (!EOF)
                return _dataTable.Rows[_position][ColumnIndex].ToString();
            return string.Empty;
        }

        /// <summary>
        /// Setzt String in bestimmten Spaltenindex
        /// </summary>
        /// <param name="ColumnIndex">Spaltenindex</param>
        /// <param name="Value">String</param>
        public void SetText(int ColumnIndex, string Value)
        {
            if (!EOF)
                _dataTable.Rows[_position][ColumnIndex] = Value;
        }

        /// <summary>
        /// Rückgabe des Integer im bestimmten Spaltenindex
        /// </summary>
        /// <param name="ColumnIndex">Spaltenindex</param>
        /// <returns>Daten</returns>
        public int GetInt(int ColumnIndex)
        {
            if (!EOF)
                return GetText(ColumnIndex).GetInteger();
            else
                return 0;
        }

        /// <summary>
        /// Rückgabe des Decimal im bestimmten Spaltenindex
        /// </summary>
        /// <param name="ColumnIndex">Spaltenindex</param>
        /// <returns>Daten</returns>
        public decimal GetDecimal(int ColumnIndex)
        {
            if (!EOF)
                return GetText(ColumnIndex).GetDecimal();
            else
                return new Decimal();
        }

        /// <summary>
        /// Rückgabe des DateTime im bestimmten Spaltenindex
        /// </summary>
        /// <param name="ColumnIndex">Spaltenindex</param>
        /// <param name="DateFormat">Eingelesenes Datumsformat</param>
        /// <returns>Daten</returns>
        public DateTime GetDateTime(int ColumnIndex, string DateFormat)
        {
            if (!EOF)
            {
                if (FileType == FileTypeEnum.XLS) //problem bei individuellen DaumformatenEXCEL
                {
                    DateTime? result;
                    if (DateFormat == string.Empty)
                        result = GetText(ColumnIndex).GetDate();
                    else
                        result = GetText(ColumnIndex).GetDate(DateFormat);
                    if (result != null)
                        return (DateTime)result;
                }
                else
                {
                    DateTime? result = GetText(ColumnIndex).GetDate(DateFormat);
                    if (result != null)
                        return (DateTime)result;
                }
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// Information über aktuell selektierten Datensatz
        /// </summary>
        /// <param name="Dummy">Aktuell nicht in Verwendung</param>
        /// <returns>Information</returns>
        public string GetInfo(string Dummy)
        {
            if (!EOF)
            {
                StringBuilder dataSb = new StringBuilder();
                bool first = true;
                foreach (DataColumn Column in _dataTable.Columns)
                {
                    if (!first) { dataSb.Append(this.Separator); }
                    dataSb.Append(_dataTable.Rows[_position][Column].ToString());
                    first = false;
                }
                string data = dataSb.ToString();
                if (data.Length > 100) { return data.Substring(0, 100) + " ..."; }
                return data;
            }
            return "no record";
        }

        /// <summary>
        /// Legt Daten einen Neuen Datensatz(bzw. Zeile) hinzu
        /// </summary>
        /// <param name="Values">Daten</param>
        public void AddData(string[] Values)
        {
            if (this._dataTable == null)
                this._dataTable = new DataTable();
            while (this._dataTable.Columns.Count < Values.Length)
                this._dataTable.Columns.Add();
            this._dataTable.Rows.Add(Values);
            _position = this._dataTable.Rows.Count - 1;
        }

        /// <summary>
        /// Speichert die Daten in File (hier gilt: im Variable gehaltene Daten haben Prio)
        /// </summary>
        public void SaveFile()
        {
            if (FileType != FileTypeEnum.CSV && FileType != FileTypeEnum.TXT)
                throw new Exception("Es können nur CSV Dateien geschrieben werden");

            if (File.Exists(Filename)) { File.Delete(Filename); }
            Encoding dataEncoding = GetEncoding(this.FileEncoding);
            if (dataEncoding == Encoding.Default) { dataEncoding = Encoding.UTF8; }

            using (StreamWriter dataStream = new StreamWriter(Filename, false, dataEncoding))
            {
                if (_dataTable != null)
                    foreach (DataRow dataRow in _dataTable.Rows)
                    {
                        StringBuilder dataLine = new StringBuilder();
                        bool first = true;
                        foreach (DataColumn col in _dataTable.Columns)
                        {
                            if (!first) { dataLine.Append(this.Separator); }
                            string data = dataRow[col].ToString();
                            if (this.UseEscape && !data.StartsWith("\"")) { dataLine.Append("\""); }

                            dataLine.Append(data);

                            if (this.UseEscape && !data.EndsWith("\"")) { dataLine.Append("\""); }
                            first = false;
                        }
                        dataStream.WriteLine(dataLine.ToString());
                    }

                dataStream.Flush();
                dataStream.Close();
            }

        }
        #endregion

    }


}
