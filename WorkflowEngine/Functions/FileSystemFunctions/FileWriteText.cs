/*
 * Workflow function that writes a string to a text file, replacing or appending, with an optional
 * encoding. The name "inputfile" is resolved through the shared _files dictionary to the
 * registered file's path; other values are used as paths. Success returns true, and write errors
 * are logged and return false.
 */
using System;
using System.IO;
using BraroTro;

namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileWriteText : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Schreibt einen String in ein Textfile. Wird im Parameter Append True übergeben, wwerden die Daten einem bestehenden File hinzugefügt"; }
        }

        public string FunctionName
        {
            get { return "FileWriteText"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "FileWriteText(File, Data)", "FileWriteText(File, Data, Append)", "FileWriteText(File, Data, Append, Kodierung)" };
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

        public FileWriteText()
            : base()
        {
            AddPossibleParameterCount(2);
            AddPossibleParameterCount(3);
            AddPossibleParameterCount(4);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The path is lower-cased before use, both for the "inputfile" comparison and for the
            // file operations below.
            string filename = Parameter[0].ToString().ToLower();
            string data = Parameter[1].ToString();
            
            bool append = false;
            if (Parameter.Length >= 3)
            {
                // Convert.ToBoolean accepts bool values and the strings "True" or "False" in any
                // case. Other strings throw FormatException here, outside the try block.
                append = Convert.ToBoolean(Parameter[2]);
            }

            string encoding = string.Empty;
            if (Parameter.Length >= 4)
            {
                encoding = Parameter[3].ToString();
            }
            // Unlike FileReadText, a missing "inputfile" entry throws here instead of returning a
            // default.
            if (filename == "inputfile")
            {
                if (_files.ContainsKey(filename))
                    filename = _files[filename].Filename;
                else
                    throw new Exception("InputFile nicht vorhanden!");
            }
            // When not appending, an existing file is deleted first. This runs outside the try, so
            // a failing delete throws instead of returning false, and a later write error leaves
            // no file behind.
            if (!append && File.Exists(filename))
            {
                File.Delete(filename);
            }

            try
            {
                System.Text.Encoding enc = FlatFile.GetEncoding(encoding);
                // With append set to true, StreamWriter creates the file if it is absent and
                // otherwise writes at its end.
                using (StreamWriter sw = new StreamWriter(filename, append, enc))
                {
                    sw.Write(data);
                    sw.Flush();
                    sw.Close();
                }
                return true;
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Schreiben in File: " + filename, Utility.EventIdEnum.WorkflowEngineFunctions);
                return false;
            }
        }
    }
}
