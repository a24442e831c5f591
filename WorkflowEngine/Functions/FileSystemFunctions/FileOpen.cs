/*
 * Workflow function that describes a CSV, XLS or TXT file as a FlatFile and registers it in the
 * shared _files dictionary. The key is the file's lower-cased short name, which lets later calls
 * such as FileSave find it. It returns whether the file exists rather than failing on a missing
 * file.
 */
using System;
using System.IO;
using BraroTro;
using WorkflowData;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileOpen : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Öffnet ein CSV oder XLS File"; } }

        public string FunctionName
        { get { return "FileOpen"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "FileOpen(Filename, \"CSV/XLS/TXT\")",
                "FileOpen(Filename, \"CSV/XLS/TXT\", Separator)",
                "FileOpen(Filename, \"CSV/XLS/TXT\", Separator, Kodierung)",
                "FileOpen(Filename, \"CSV/XLS/TXT\", Separator, Kodierung, Maskierung)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Boolean; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public override bool NeedDataFiles
        { get { return true; } }

        public FileOpen()
            : base()
        {
            SetMinMaxParameterCount(2, 5);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string fileName = Parameter[0].ToString();
            // The dictionary key is the file name without its directory, lower-cased, so two paths
            // ending in the same name share one entry.
            string file_ShortName = Path.GetFileName(fileName).ToLower();

            // Optional parameters are the separator at index 2, the encoding at 3 and the masking
            // flag at 4; missing ones become an empty string or false.
            string separator = (Parameter.Length >= 3 ? Parameter[2].ToString() : string.Empty);

            WorkflowData.FileTypeEnum fileType = WorkflowData.FileTypeEnum.None;
            // The type is matched ignoring case; any other text leaves FileTypeEnum.None.
            switch (Parameter[1].ToString().ToLower())
            {
                case "csv": fileType = WorkflowData.FileTypeEnum.CSV; break;
                case "xls": fileType = WorkflowData.FileTypeEnum.XLS; break;
                case "txt": fileType = WorkflowData.FileTypeEnum.TXT; break;
            }

            string encoding = (Parameter.Length > 3 ? Parameter[3].ToString() : string.Empty);
            bool mask = (Parameter.Length > 4 ? GetBoolean(Parameter[4]) : false);

            FlatFile file = new FlatFile(fileName, fileType, file_ShortName, separator, encoding, mask);

            // Opening a file whose short name is already registered replaces the earlier FlatFile.
            if (!_files.ContainsKey(file_ShortName))
                _files.Add(file_ShortName, file);
            else
                _files[file_ShortName] = file;

            return file.FileExists;
        }
    }
}
