/*
 * Prints a file with the application registered for its file type, through the shell's PrintTo
 * verb, and passes the target printer name as the argument.
 */
using System;
using System.Diagnostics;
using BraroTro;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class PrintFile : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName { get { return "PrintFile"; } }
        public VarType ReturnType { get { return VarType.Boolean; } }

        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "PrintFile(Filename, PrinterName)"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Druckt ein File über die Standardapplikation des angegebenen Dateityps";
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0159;
            }
        }
        #endregion

        #region Constructors

        public PrintFile()
        {
            this.AddPossibleParameterCount(2);
        }

        #endregion

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            var fileName = Parameter[0].ToString();
            // Quotes are stripped from the printer name, and the name is then wrapped in exactly
            // one pair. A name with spaces therefore reaches the verb as one argument whether or
            // not the script quoted it.
            var printerName = Parameter[1].ToString().Replace("\"", string.Empty);

            // UseShellExecute is what makes the Verb take effect. The working directory is set to
            // the file's own folder.
            Process proc = new Process()
            {
                StartInfo = new ProcessStartInfo()
                {
                    FileName = fileName,
                    UseShellExecute = true,
                    Verb = "PrintTo",
                    CreateNoWindow = true,
                    WindowStyle = ProcessWindowStyle.Normal,
                    Arguments = "\"" + printerName + "\"",
                    WorkingDirectory = System.IO.Path.GetDirectoryName(fileName)
                }
            };
            // Execute waits at most 30 seconds for the started process and then releases it. It
            // returns true whenever no exception is thrown, even if printing has not finished by
            // then.
            if (proc.Start())
                proc.WaitForExit(30_000);
            proc.Close();
            proc.Dispose();
            return true;
        }
        #endregion
    }
}
