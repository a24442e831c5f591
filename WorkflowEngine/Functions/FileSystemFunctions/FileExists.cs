/*
 * Workflow function that returns File.Exists for its single argument converted to a string.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileExists : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt true zurück, falls das File existiert"; }
        }

        public string FunctionName
        {
            get { return "FileExists"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileExists(Filename)" };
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
        public FileExists()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // File.Exists is false for directories, for empty or invalid paths and for paths the
            // process cannot read, so no exception reaches the caller.
            return File.Exists(Parameter[0].ToString());
        }
    }
}
