/*
 * Workflow function that returns the last write time, in local time, of the file named by its
 * single argument.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    internal class FileGetFileDate : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt das Änderungsdatum des Files zurück"; }
        }

        public string FunctionName
        {
            get { return "FileGetFileDate"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetFileDate(Filename)" };
            }
        }
        public VarType ReturnType
        {
            get { return VarType.Date; }
        }
        public DateTime ValidDate
        {
            get { return new DateTime(2017, 03, 01); }
        }
        public FileGetFileDate()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // This is the last write time, not the creation time; for a missing file,
            // File.GetLastWriteTime returns a fixed default timestamp rather than throwing.
            return File.GetLastWriteTime(Parameter[0].ToString());
        }
    }

}
