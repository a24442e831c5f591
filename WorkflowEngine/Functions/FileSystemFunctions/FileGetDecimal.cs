/*
 * Column reader whose only contribution is a ReturnType of Decimal, which makes the inherited
 * FileGetBase.Execute call FlatFile.GetDecimal with the given column index. It takes exactly the
 * two arguments registered by the base.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileGetDecimal : FileGetBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest einen Dezimal-Wert aus einem File"; }
        }

        public string FunctionName
        {
            get { return "FileGetDecimal"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileGetDecimal(Filename, ColumnIndex)" };
            }
        }
        public override VarType ReturnType
        {
            get { return VarType.Decimal; }
        }
    }

}
