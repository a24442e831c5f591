/*
 * Workflow function that writes a FlatFile registered by FileOpen back to disk. The lookup key is
 * the lower-cased short file name, so any directory part of the argument is ignored. Only CSV and
 * TXT files are written. The optional second parameter decides whether a save error throws or is
 * reported and turned into false.
 */
using System;

using WorkflowData;
namespace WorkflowEngineNS.Functions.FileSystemFunctions
{
    public class FileSave : BaseFunction, IWorkflowFunction
    {
        public string Description
        { get { return "Speichert die Daten wieder im File"; } }

        public string FunctionName
        { get { return "FileSave"; } }

        public string[] Overloads
        {
            get
            {
                return new string[] 
		    {
                "FileSave(Filename)",
                "FileSave(Filename, ignoreError)"
                    };
            }
        }

        public VarType ReturnType
        { get { return VarType.Boolean; } }

        public DateTime ValidDate
        { get { return DateTime.MinValue; } }

        public override bool NeedDataFiles
        { get { return true; } }

        public FileSave() : base()
        {
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string fileName = System.IO.Path.GetFileName(Parameter[0].ToString().ToLower());
            bool ignoreError = (Parameter.Length > 1 ? GetBoolean(Parameter[1]) : false);

            // A name that FileOpen has not registered throws, so FileOpen must run earlier in the
            // workflow.
            if (!_files.ContainsKey(fileName))
                throw new Exception(String.Format("File {0} nicht vorhanden", fileName));

            // XLS files and files of type None are rejected before any write is attempted.
            if (_files[fileName].FileType != FileTypeEnum.CSV && _files[fileName].FileType != FileTypeEnum.TXT)
                throw new Exception("Es können nur CSV und TXT Files geschrieben werden.");

            try
            {
                ((FlatFile)_files[fileName]).SaveFile();
            }
            catch (Exception ex)
            {
                // With ignoreError set, the exception message is sent as an error message and the
                // function returns false. Otherwise the exception is rethrown wrapped as the inner
                // exception.
                if (ignoreError)
                {
                    SendMessage(String.Format("Fehler beim Speichern von {0}: {1}", fileName, ex.Message), 0, MessageTypeEnum.Error, BraroTro.Utility.EventIdEnum.FTPClientWCF);
                    return false;
                }
                else
                    throw new Exception(String.Format("Fehler beim Speichern von {0}", fileName), ex);
            }

            return true;
        }
    }
}
