/*
 * Workflow function that takes exactly one argument, converts it to a string and returns whether a
 * directory exists at that path.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class DirectoryExists : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get { return "DirectoryExists"; }
        }
        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }
        public string[] Overloads
        {
            get { return new string[] { "DirectoryExists(Path)" }; }
        }
        public string Description
        {
            get { return "Prüft, ob eion Verzeichnis vorhanden ist oder nicht."; }
        }

        public DateTime ValidDate
        {
            get { return dateV0164; }
        }
        public DirectoryExists()
        {
            SetMinMaxParameterCount(1, 1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Directory.Exists yields false rather than throwing for paths that are malformed or
            // inaccessible, so callers only ever get a Boolean back.
            return Directory.Exists(Parameter[0].ToString());
        }
    }
}
