/*
 * Column reader that only sets ReturnType to String, so the inherited FileGetBase.Execute returns
 * FlatFile.GetText for the given file and column index.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileGetText : FileGetBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest Daten als Text aus einem File"; }
        }

        public string FunctionName
        {
            get { return "FileGetText"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetText(Filename, ColumnIndex)" };
            }
        }
        public override VarType ReturnType
        {
            get { return VarType.String; }
        }
    }

}
