/*
 * Workflow function that searches one column of an opened TXT or CSV file for a text. Its
 * arguments are the file name, a column index, the search text and a match-mode word. The mode is
 * mapped to FlatFile.SearchOptionEnum, the file is looked up in _files by its lowercased bare name
 * and its type is checked. FlatFile.Find then produces the Boolean result.
 */
using System;
using System.IO;
using WorkflowData;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileFind : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Sucht nach Daten in einem File. Gibt true zurück, falls Suche erfolgreich."; }
        }

        public string FunctionName
        {
            get { return "FileFind"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileFind(Filename, ColumnIndex, SearchText, \"Exact/Begin/End/Part\")" };
            }
        }
        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }
        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }
        public override bool NeedDataFiles
        {
            get { return true; }
        }
        public FileFind()
        {
            AddPossibleParameterCount(4);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strFilenameLower = System.IO.Path.GetFileName(Parameter[0].ToString().ToLower());
            // Convert.ToInt32 accepts numbers and numeric strings; any other text throws a
            // FormatException before the file is even looked up.
            int intColIndex = Convert.ToInt32(Parameter[1]);
            string strValue = Parameter[2].ToString();
            FlatFile.SearchOptionEnum searchOption;
            // Mode matching ignores case, and any unrecognised word, for example "contains", falls
            // back to Exact instead of failing.
            switch(Parameter[3].ToString().ToLower())
            {
                case "exact": searchOption =  FlatFile.SearchOptionEnum.Exact; break;
                case "begin": searchOption =  FlatFile.SearchOptionEnum.Begin; break;
                case "end": searchOption =  FlatFile.SearchOptionEnum.End; break;
                case "part": searchOption =  FlatFile.SearchOptionEnum.Part; break;
                default: searchOption =  FlatFile.SearchOptionEnum.Exact; break;
            }
            if (!_files.ContainsKey(strFilenameLower))
            {
                throw new Exception(string.Format("File {0} nicht vorhanden", strFilenameLower));
            }
            // The type is checked through FileType before the cast below, so only TXT and CSV
            // entries reach the cast to FlatFile.
            if (_files[strFilenameLower].FileType != FileTypeEnum.TXT &&
                _files[strFilenameLower].FileType != FileTypeEnum.CSV)
            {
                throw new Exception("Es kann nur in CSV und TXT Files gesucht werden.");
            }

            return ((FlatFile)_files[strFilenameLower]).Find(intColIndex, strValue, searchOption);
        }
    }

}
