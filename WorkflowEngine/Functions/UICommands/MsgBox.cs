/*
 * Shows a message dialog through the UI and returns the reply as a string. Message, title, buttons
 * and icon are all written into the command string, and there is no payload.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class MsgBox : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "MsgBox"; }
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
            get { return new string[] { "MsgBox(\"Meldung\", \"Titel\", \"OK/OKCancel/YesNo\", \"Error/Warning/Information/Question\")" }; }
        }

        public string Description => "Zeig einen Dialog an.";

        public DateTime ValidDate => dateDefault;
		#endregion

		public MsgBox() : base()
        {
            SetMinMaxParameterCount(4, 4);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // Each argument is placed inside double quotes in its ToString form. For example,
            // MsgBox("Saved", "Info", "OK", "Information") gives the command MsgBox("Saved",
            // "Info", "OK", "Information").
            string commandString = $"MsgBox(\"{Parameter[0]}\", \"{Parameter[1]}\", \"{Parameter[2]}\", \"{Parameter[3]}\")";

            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(commandString, null);
            SendUICommand(this, e);
            // GetString returns the reply that the receiver placed in Data.
            return GetString(e.Data);
        }
    }
}
