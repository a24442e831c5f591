/*
 * Opens a file selection dialog through the UI and returns the chosen file name as a string. Up to
 * two optional arguments, a default path and a filter, are written into the command string, and
 * there is no payload.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	class OpenFileDialog : BaseFunction, IWorkflowFunction
    {
        #region Properties
        public string FunctionName
        {
            get { return "OpenFileDialog"; }
        }

        public override bool IsUICommand
        {
            get { return true; }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] { "OpenFileDialog()",
                                      "OpenFileDialog(DefaultPath)",
                                      "OpenFileDialog(DefaultPath, Filter)" };
            }
        }

        public string Description => "Nur in WorkForm+: Öffnet den File Open Dilog und gibt den ausgewählten Dateinamen zurück.";

        public DateTime ValidDate => dateV0175;
		#endregion
		public OpenFileDialog() : base()
        {
            // Between zero and two arguments are allowed, matching the three overloads.
            SetMinMaxParameterCount(0, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Missing arguments become empty strings, so both slots of the command always exist.
            // No arguments give "OpenFileDialog(,)", and a path alone, such as docs, gives
            // "OpenFileDialog(docs,)".
            string defaultPath = Parameter.Length > 0 ? Parameter[0].ToString() : string.Empty;
            string filter = Parameter.Length > 1 ? Parameter[1].ToString() : string.Empty;

            string commandString = $"OpenFileDialog({defaultPath},{filter})";

            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(commandString, null);
            SendUICommand(this, e);
            // The selected name comes back in Data and is converted by GetString.
            return GetString(e.Data);
        }
    }
}
