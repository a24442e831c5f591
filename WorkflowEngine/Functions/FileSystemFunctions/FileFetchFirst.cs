/*
 * Workflow function that moves an opened workflow file to its first record. It calls FetchFirst on
 * the object stored in _files under the lowercased bare file name and returns that call's Boolean
 * result. Unknown names throw.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileFetchFirst : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Selektiert den ersten Datensatz in einem File"; }
        }

        public string FunctionName
        {
            get { return "FileFetchFirst"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileFetchFirst(Filename)" };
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
        public FileFetchFirst()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // For example, "D:\In\Data.TXT" becomes the key "data.txt".
            string filename = System.IO.Path.GetFileName(Parameter[0].ToString().ToLower());
            if (!_files.ContainsKey(filename))
            {
                throw new Exception(string.Format("File {0} nicht vorhanden", filename));
            }
            return _files[filename].FetchFirst();
        }
    }

}
