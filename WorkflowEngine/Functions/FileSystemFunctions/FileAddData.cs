/*
 * Workflow function that appends one data line to a TXT or CSV file already opened for the
 * workflow. It looks the file up in the shared _files collection by its lowercased name without a
 * directory and rejects other file types. It then collects the values, either from a single
 * List<string> argument or from every argument after the file name, and passes them to
 * FlatFile.AddData.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileAddData : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Fügt eine neue Datenzeile einem geöffnet File hinzu"; }
        }

        public string FunctionName
        {
            get { return "FileAddData"; }
        }

        public string[] Overloads
        {
            get 
            { 
                return new string[] { "FileAddData(InputFile, Array)" ,
                    "FileAddData(InputFile, Value1, Value2, ...)"}; 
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
        public override bool NeedDataFiles
        {
            get { return true; }
        }
        public FileAddData()
        {
            // The upper bound of 999 arguments leaves room for up to 998 values after the file
            // name.
            SetMinMaxParameterCount(2, 999);
        }
        /// <summary>
        /// []=FileAddData(InputFile, [Array]).
        /// []=FileAddData(InputFile, Value1, Value2, ...)
        /// </summary>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Keys in _files are bare lowercased names, so "C:\Data\Out.CSV" is looked up as
            // "out.csv".
            string filename = System.IO.Path.GetFileName(Parameter[0].ToString().ToLower());
            if (!_files.ContainsKey(filename))
            {
                throw new Exception(string.Format("File {0} nicht vorhanden", filename));
            }
            if (_files[filename].FileType != WorkflowData.FileTypeEnum.TXT &&
                _files[filename].FileType != WorkflowData.FileTypeEnum.CSV)
            {
                throw new Exception("Diese Funktion kann nur mit CSV und TXT Files verwendet werden.");
            }

            FlatFile fi = (FlatFile)_files[filename];


            string[] itemsValues;

            if(Parameter.Length == 2)
            {
                // Only a List<string> is unpacked; any other object, including other list types,
                // becomes a single value through ToString.
                List<string> itemsValuesList = Parameter[1] as List<string>;
                if (itemsValuesList == null) // not a list so perhaps a single string
                {
                    itemsValues = new string[] { Parameter[1].ToString() };
                }
                else // split list
                {
                    itemsValues = itemsValuesList.ToArray();
                }
            }
            else
            {
                // For example, FileAddData(f, "a", null, 3) yields ["a", "", "3"], because null
                // arguments become empty strings.
                itemsValues = new string[Parameter.Length - 1];
                for (int i = 1; i < Parameter.Length; i++)
                {
                    itemsValues[i-1] = Parameter[i] == null ? string.Empty : Parameter[i].ToString();
                }
            }


            fi.AddData(itemsValues);
            return true;
        }
    }
}
