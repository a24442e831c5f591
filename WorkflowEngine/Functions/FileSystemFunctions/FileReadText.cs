/*
 * Workflow function that reads a whole text file into a string, with an optional encoding. The
 * name "inputfile" is resolved through the shared _files entry to the registered path; any other
 * value is used directly as a path.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileReadText : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest den gesamten Inhalt eines Files aus und gibt diesen als String zurück"; }
        }

        public string FunctionName
        {
            get { return "FileReadText"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileReadText(File)", "FileReadText(File, Kodierung)" };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public override bool NeedDataFiles
        {
            get { return true; }
        }

        public FileReadText() : base()
        {
            AddPossibleParameterCount(1);
            AddPossibleParameterCount(2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string result = string.Empty;

            // The argument is lower-cased before use, both for the "inputfile" comparison and as
            // the path passed to File.Exists and StreamReader.
            string filename = Parameter[0].ToString().ToLower();
            string encoding = string.Empty;

            if (Parameter.Length > 1)
                encoding = Parameter[1].ToString();

            // If no "inputfile" entry is registered, the function returns an empty string rather
            // than throwing.
            if (filename == "inputfile")
            {
                if (_files.ContainsKey(filename))
                    filename = _files[filename].Filename;
                else
                    return string.Empty;
            }

            try
            {
                // FlatFile.GetEncoding receives an empty string when no encoding parameter is
                // given.
                System.Text.Encoding enc = FlatFile.GetEncoding(encoding);
                
                // A missing file is not treated as an error; the result simply stays empty.
                if (File.Exists(filename))
                {
                    using (StreamReader sr = new StreamReader(filename, enc))
                    {
                        result = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // Read and encoding errors are logged and then swallowed, so the caller receives
                // the same empty string as for an empty file.
                Utility.LogError(ex, "Fehler beim Lesen des Files: " + filename, Utility.EventIdEnum.WorkflowEngineFunctions);
            }
            
            return result;
        }
    }
}
