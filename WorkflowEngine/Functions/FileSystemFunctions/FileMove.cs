/*
 * Workflow function that takes a source path and a destination path and returns the result of
 * FileOperation.FileMove for them.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileMove : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Verschiebt ein File von SourceFile nach DestinationFile"; }
        }

        public string FunctionName
        {
            get { return "FileMove"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileMove(SourceFile, DestinationFile)" };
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

        public FileMove()
        {
            // Only the two-argument form is registered; both values are converted with ToString
            // before being passed on, and what happens when the destination already exists depends
            // on FileOperation.FileMove.
            AddPossibleParameterCount(2);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string strSourceFilename = Parameter[0].ToString();
            string strDestinationFilename = Parameter[1].ToString();
            return FileOperation.FileMove(strSourceFilename, strDestinationFilename);
        }
    }

}
