/*
 * Workflow function that takes a source path and a destination path and returns whatever
 * FileOperation.FileCopy reports for copying the one to the other.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileCopy : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Kopiert ein File (SourceFile) an einen neuen Ort (DestinationFile)"; }
        }

        public string FunctionName
        {
            get { return "FileCopy"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileCopy(SourceFile, DestinationFile)" };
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
        public FileCopy()
        {
            // Exactly two arguments are accepted; both are converted with ToString, so a value of
            // any type can be passed as a path.
            AddPossibleParameterCount(2);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string strSourceFilename = Parameter[0].ToString();
            string strDestinationFilename = Parameter[1].ToString();
            return FileOperation.FileCopy(strSourceFilename, strDestinationFilename);
        }
    }

}
