/*
 * Column reader that only sets ReturnType to Integer, so the inherited FileGetBase.Execute returns
 * FlatFile.GetInt for the given file and column index.
 */
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileGetInteger : FileGetBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest einen Integer Wert aus einem File"; }
        }

        public string FunctionName
        {
            get { return "FileGetInteger"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetInteger(Filename, ColumnIndex)" };
            }
        }
        public override VarType ReturnType
        {
            get { return VarType.Integer; }
        }
    }

}
