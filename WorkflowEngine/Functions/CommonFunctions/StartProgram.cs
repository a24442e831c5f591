/*
 * Starts a program from a full path with optional arguments and can stop it after a timeout given
 * in seconds. The path is split so that its directory becomes the working directory and only the
 * file name is started. Execute then waits for the process: with no timeout it blocks until the
 * process exits, and with a positive timeout it kills the process if it is still running. It
 * returns true whenever Start did not throw.
 */
using System;
using System.Diagnostics;
using System.IO;
using WorkflowEngineNS.Functions;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    public class StartProgram : BaseFunction, IWorkflowFunction
    {
        #region IWorkflowFunction Members

        public string Description
        {
            get { return "Startet ein Programm oder eine andere ausführbare Datei"; }
        }


        public string FunctionName
        {
            get { return "StartProgram"; }
        }


        public string[] Overloads
        {
            get
            {
                return new string[] { "StartProgram(Name)", "StartProgram(Name, Parameter)", "StartProgram(Name, Parameter, Timeout)" };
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

        #endregion


        #region Constructor

        public StartProgram()
        {
            // One to three arguments: the name, then the arguments, then the timeout.
            SetMinMaxParameterCount(1, 3);
        }

        #endregion


        #region IWorkflowFunction Members


        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            string fullname = Parameter[0].ToString();
            string progName = Path.GetFileName(fullname);
            // For a bare name such as "tool.exe", GetDirectoryName returns an empty string, which
            // leaves the working directory empty.
            string dir = Path.GetDirectoryName(fullname);
            string param = string.Empty;

            if (Parameter.Length > 1)
                param = Parameter[1].ToString();

            // -1 makes WaitForExit wait without a limit.
            int timeout = -1;
            if (Parameter.Length > 2)
                timeout = (Convert.ToInt32(Parameter[2]) * 1000);

            Process proc = new Process();
            proc.StartInfo.WorkingDirectory = dir;
            proc.StartInfo.FileName = progName;
            proc.StartInfo.Arguments = param;
            proc.StartInfo.CreateNoWindow = false;
            proc.Start();

            proc.WaitForExit(timeout);

            // A timeout of 0 makes WaitForExit return at once. Since 0 is not above 0, the process
            // is then left running.
            if (timeout > 0)
            {
                if (!proc.HasExited)
                    proc.Kill();
            }

            return true;
        }

        #endregion
    }
}
