/*
 * Workflow function that returns the size in bytes of the named file, capped to the Integer range.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    internal class FileGetFileSize : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt die Grösse eines Files in Bytes zurück"; }
        }

        public string FunctionName
        {
            get { return "FileGetFileSize"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetFileSize(Filename)" };
            }
        }
        public VarType ReturnType
        {
            get { return VarType.Integer; }
        }
        public DateTime ValidDate
        {
            get { return dateV0171; }
        }
        public FileGetFileSize()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // FileInfo.Length throws a FileNotFoundException when the file does not exist.
            FileInfo fi = new FileInfo(Parameter[0].ToString());
            // Sizes above Int32.MaxValue are capped, so a 3,000,000,000-byte file reports
            // 2,147,483,647; smaller sizes are returned as the long value from FileInfo.Length.
            if (fi.Length > Int32.MaxValue) return Int32.MaxValue;
            return fi.Length;
        }
    }

}
