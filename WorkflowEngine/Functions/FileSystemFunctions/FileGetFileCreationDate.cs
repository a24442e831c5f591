/*
 * Workflow function that returns the file-system creation time of the file named by its single
 * argument.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileGetFileCreationDate : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt das Erstellungsdatum des Files zurück"; }
        }

        public string FunctionName
        {
            get { return "FileGetFileCreationDate"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetFileCreationDate(Filename)" };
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
        public FileGetFileCreationDate()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // File.GetCreationTime returns local time, and for a missing file it returns a fixed
            // default timestamp instead of throwing, so this value alone does not show whether the
            // file is absent.
            return File.GetCreationTime(Parameter[0].ToString());
        }
    }
}
