/*
 * Workflow function that writes a value into one column of an opened flat file. It resolves the
 * file in _files by its lowercased bare name and requires the entry to be a FlatFile. It then
 * converts the column index and the value and calls FlatFile.SetText, returning true once that
 * call completes.
 */
using System;
using System.IO;
using WorkflowData;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileSetText : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get { return "FileSetText"; }
        }
        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }
        public string[] Overloads
        {
            get { return new string[] { "FileSetText(Filename, ColumnIndex, Value)" }; }
        }
        public string Description
        {
            get { return "Schreibt ein Wert in ein CSV File"; }
        }

        public DateTime ValidDate
        {
            get { return dateV0163; }
        }
        public override bool NeedDataFiles
        {
            get { return true; }
        }
        public FileSetText()
        {
            // Exactly three arguments are accepted, in this order: file name, column index and
            // value.
            SetMinMaxParameterCount(3, 3);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strFilenameLower = System.IO.Path.GetFileName(Parameter[0].ToString()).ToLower();
            if (!_files.ContainsKey(strFilenameLower))
            {
                throw new Exception(string.Format("File '{0}' nicht vorhanden", strFilenameLower));
            }
            // Unlike FileFind, this checks the type with an as-cast, so any FlatFile entry is
            // accepted whatever its FileType.
            FlatFile fi = _files[strFilenameLower] as FlatFile;
            if (fi == null)
            {
                throw new Exception(string.Format("Das File '{0}' ist kein CSV oder XLS File", strFilenameLower));
            }

            int intColIndex = Convert.ToInt32(Parameter[1]);
            // The value is stored as text through ToString, so numbers are formatted with the
            // current culture.
            string strValue = Parameter[2].ToString();


            fi.SetText(intColIndex, strValue);
            return true;
        }
    }
}
