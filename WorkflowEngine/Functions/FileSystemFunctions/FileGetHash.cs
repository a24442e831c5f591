/*
 * Workflow function that returns, as a string, the hash that Utility.GetFileHash computes for the
 * file named by its single argument.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileGetHash : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt den MD5 Hashwert eines Files zurück"; }
        }

        public string FunctionName
        {
            get { return "FileGetHash"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetHash(Filename)" };
            }
        }
        public VarType ReturnType
        {
            get { return VarType.String; }
        }
        public DateTime ValidDate
        {
            get { return dateV0170; }
        }
        public FileGetHash()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The argument is converted with ToString and passed on unchanged; missing or locked
            // files are handled only by what Utility.GetFileHash does.
            return Utility.GetFileHash(Parameter[0].ToString());
        }
    }
}
