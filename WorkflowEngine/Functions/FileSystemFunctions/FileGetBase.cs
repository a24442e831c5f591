/*
 * Shared base for the column readers FileGetText, FileGetInteger, FileGetDecimal and
 * FileGetDateTime. Execute finds the opened file by its lowercased bare name, requires it to be a
 * FlatFile and reads the column index. The subclass's ReturnType then chooses which typed getter
 * is called. Subclasses supply only ReturnType and their descriptive members, and may register
 * further argument counts.
 */
using System;
using System.IO;
using WorkflowData;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public abstract class FileGetBase : BaseFunction
    {
        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }
        public override bool NeedDataFiles
        {
            get { return true; }
        }
        public FileGetBase()
        {
            AddPossibleParameterCount(2);
        }
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string strFilenameLower = System.IO.Path.GetFileName(Parameter[0].ToString()).ToLower();
            if (!_files.ContainsKey(strFilenameLower))
            {
                throw new Exception(string.Format("File '{0}' nicht vorhanden", strFilenameLower));
            }
            FlatFile flatFile = _files[strFilenameLower] as FlatFile;
            if (flatFile == null)
            {
                throw new Exception(string.Format("Das File '{0}' ist kein CSV oder XLS File", strFilenameLower));
            }

            int intColIndex = Convert.ToInt32(Parameter[1]);

            // The dispatch is driven by the abstract property: FileGetDecimal, for example,
            // returns VarType.Decimal and so gets flatFile.GetDecimal, while any type not listed
            // falls through to GetText.
            switch(ReturnType)
            {
                case VarType.String: return flatFile.GetText(intColIndex);
                case VarType.Integer: return flatFile.GetInt(intColIndex);
                case VarType.Decimal: return flatFile.GetDecimal(intColIndex);
                // The date format is optional; with only two arguments, an empty format string is
                // passed to GetDateTime.
                case VarType.Date: string strFormat = Parameter.Length > 2 ? Parameter[2].ToString() : string.Empty;
                                  return flatFile.GetDateTime(intColIndex, strFormat);
            }

            return flatFile.GetText(intColIndex);
        }

        public abstract VarType ReturnType { get; }
    }

}
