/*
 * Workflow function that advances an opened workflow file to its next record by calling FetchNext
 * on the entry in _files keyed by the lowercased bare file name. Per its own description, false
 * means the last line was already current. An unregistered file name throws rather than returning
 * false.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileFetchNext : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Selektiert die nächste Datenzeile im File. Gibt false zurück, falls man bereits auf dem letzten Datensatz steht und keine weitere Zeile mehr vorhanden ist."; }
        }

        public string FunctionName
        {
            get { return "FileFetchNext"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileFetchNext(Filename)" };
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
        public FileFetchNext()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string filename = System.IO.Path.GetFileName(Parameter[0].ToString().ToLower());
            if (!_files.ContainsKey(filename))
            {
                throw new Exception(string.Format("File {0} nicht vorhanden", filename));
            }
            // The cursor lives on the shared file object, so the move is visible to every other
            // function that uses the same _files entry.
            return _files[filename].FetchNext();
        }
    }

}
