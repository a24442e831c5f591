/*
 * Workflow function that deletes the named file, retrying for as long as FileOperation.FileDelete
 * reports failure.
 */
using System;
using System.IO;
using BraroTro;
using WorkflowPlugin;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileDelete : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Löscht das angegeben File"; }
        }

        public string FunctionName
        {
            get { return "FileDelete"; }
        }

        public string[] Overloads
        {
            get 
            {
                return new string[] { "FileDelete(Filename)" };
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
        public FileDelete()
        {
            AddPossibleParameterCount(1);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strFilename = Parameter[0].ToString();

            // Makes up to 20 attempts with a 500 ms pause after each failure, so a file that stays
            // locked blocks the workflow thread for about 10 seconds before false is returned.
            for (int i = 0; i < 20; i++)
            {
                if (FileOperation.FileDelete(strFilename)) return true;
                System.Threading.Thread.Sleep(500);
            }

            return false;
        }
    }
}
