// Stand-in for ExcelLibrary (not served by any registry), used by the engine's FlatFile to read .xls files.
// Only the members FlatFile.ReadXlsFile calls, reading the first sheet through the served package ExcelDataReader.
// Row and column indexes are 0-based as in the sheet; a row or cell that holds nothing is empty.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace ExcelLibrary.SpreadSheet
{
    public enum CellFormatType { General, Number, Date, DateTime }

    public class CellFormat
    {
        public CellFormatType FormatType { get; internal set; }
    }

    public class Cell
    {
        public object Value { get; }
        public CellFormat Format { get; }
        public bool IsEmpty => Value == null;
        public string StringValue => Convert.ToString(Value);
        public DateTime DateTimeValue => Convert.ToDateTime(Value);

        internal Cell(object value)
        {
            Value = value;
            CellFormatType type = CellFormatType.General;
            if (value is double)
                type = CellFormatType.Number;
            else if (value is DateTime)
                type = CellFormatType.DateTime;
            Format = new CellFormat { FormatType = type };
        }
    }

    public class Row
    {
        private readonly Dictionary<int, Cell> _cells = new Dictionary<int, Cell>();
        public int FirstColIndex { get; private set; } = 0;
        public int LastColIndex { get; private set; } = -1;

        internal void SetCell(int index, object value)
        {
            if (_cells.Count == 0)
                FirstColIndex = index;
            _cells[index] = new Cell(value);
            LastColIndex = index;
        }

        public Cell GetCell(int index)
        {
            Cell cell;
            return _cells.TryGetValue(index, out cell) ? cell : new Cell(null);
        }
    }

    public class CellCollection
    {
        private readonly Dictionary<int, Row> _rows = new Dictionary<int, Row>();
        public int FirstRowIndex { get; private set; } = 0;
        public int LastRowIndex { get; private set; } = -1;

        internal void AddRow(int index, Row row)
        {
            if (_rows.Count == 0)
                FirstRowIndex = index;
            _rows[index] = row;
            LastRowIndex = index;
        }

        public Row GetRow(int index)
        {
            Row row;
            return _rows.TryGetValue(index, out row) ? row : new Row();
        }
    }

    public class Worksheet
    {
        public string Name { get; internal set; }
        public CellCollection Cells { get; } = new CellCollection();
    }

    public class Workbook
    {
        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();

        public static Workbook Load(string file)
        {
            var workbook = new Workbook();
            using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var sheet = new Worksheet { Name = reader.Name };
                    for (int i = 0; reader.Read(); i++)
                    {
                        var row = new Row();
                        for (int j = 0; j < reader.FieldCount; j++)
                        {
                            object value = reader.GetValue(j);
                            if (value != null && !(value is string s && s.Length == 0))
                                row.SetCell(j, value);
                        }
                        if (row.LastColIndex >= 0)
                            sheet.Cells.AddRow(i, row);
                    }
                    workbook.Worksheets.Add(sheet);
                } while (reader.NextResult());
            }
            return workbook;
        }
    }
}
