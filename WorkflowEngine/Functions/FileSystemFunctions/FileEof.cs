/*
 * Workflow function that returns the EOF flag of a file opened for the workflow, looked up in
 * _files by its lowercased name without a directory. An unknown name throws instead of returning
 * true. FileFetchFirst and FileFetchNext move the cursor of the same file object, so together with
 * this function a workflow can loop over records.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileEof : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt true zurück, wenn kein aktueller Datensatz selektiert ist (File Ende)"; }
        }

        public string FunctionName
        {
            get { return "FileEof"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileEof(Filename)" };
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
        public FileEof()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // ToLower runs before GetFileName, which gives the same bare lowercased key that the
            // other file functions use.
            string filename = System.IO.Path.GetFileName(Parameter[0].ToString().ToLower());
            if (!_files.ContainsKey(filename))
            {
                throw new Exception(string.Format("File {0} nicht vorhanden", filename));
            }
            return _files[filename].EOF;
        }
    }

}
