/*
 * Column reader that returns a date from an opened file and takes an optional format string as its
 * third argument.
 */
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileGetDateTime : FileGetBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest einen Datums-Wert aus einem File"; }
        }

        public string FunctionName
        {
            get { return "FileGetDateTime"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetDateTime(InputFile, ColumnIndex, \"dd.MM.yyyy HH:mm:ss\")" };
            }
        }
        public override VarType ReturnType
        {
            get { return VarType.Date; }
        }
        public FileGetDateTime()
        {
            // Adds 3 to the count of 2 registered by the base constructor, which runs first, so
            // both two and three arguments are accepted.
            AddPossibleParameterCount(3);
        }
    }

}
