/*
 * Workflow function that removes the directory named by its single argument, returning true when
 * it existed and was deleted and false when there was nothing to delete.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class DirectoryDelete : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get { return "DirectoryDelete"; }
        }
        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }
        public string[] Overloads
        {
            get { return new string[] { "DirectoryDelete(Path)" }; }
        }
        public string Description
        {
            get { return "Löscht ein Verzeichnis falls vorhanden."; }
        }

        public DateTime ValidDate
        {
            get { return dateV0164; }
        }
        public DirectoryDelete()
        {
            SetMinMaxParameterCount(1, 1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strDirectoryName = Parameter[0].ToString();
            if (Directory.Exists(strDirectoryName))
            {
                // This overload of Directory.Delete is not recursive, so a directory that still
                // holds files or subdirectories raises an IOException instead of returning false.
                Directory.Delete(strDirectoryName);
                return true;
            }
            return false;
        }
    }
}
