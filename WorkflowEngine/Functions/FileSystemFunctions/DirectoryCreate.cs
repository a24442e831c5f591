/*
 * Workflow function that creates the directory named by its single argument and reports whether it
 * did so. It returns true when the path was missing and has now been created, and false when the
 * directory already existed.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class DirectoryCreate : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get { return "DirectoryCreate"; }
        }
        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }
        public string[] Overloads
        {
            get { return new string[] { "DirectoryCreate(Path)" }; }
        }
        public string Description
        {
            get { return "Erstellt ein neues Verzeichnis falls es dieses noch nicht gibt."; }
        }

        public DateTime ValidDate
        {
            get { return dateV0164; }
        }
        public DirectoryCreate()
        {
            SetMinMaxParameterCount(1, 1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strDirectoryName = Parameter[0].ToString();
            if (!Directory.Exists(strDirectoryName))
            {
                // Directory.CreateDirectory also creates any missing parent directories along the
                // path, so a deep path that does not exist yet is built in one call.
                Directory.CreateDirectory(strDirectoryName);
                return true;
            }
            return false;
        }
    }
}
