/*
 * Asks the UI to open a file on the mobile device, with the file name as the payload of a fixed
 * command.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class MobileFormOpenFile : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "MobileFormOpenFile"; }
		}

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "MobileFormOpenFile(Filename)" }; }
		}

		public string Description => "Ladet ein File auf das Handy und öffnet dies dort mit dem Standard APP";

		public DateTime ValidDate => dateV0181;
		#endregion

		public MobileFormOpenFile() : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string filename = GetString(Parameter[0]);
            // The command string has empty parentheses, so the file name is only in the payload.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("MobileFormOpenFile()", filename);
            SendUICommand(this, e);
            // Success is taken from the args' Error flag, not from Data. The function returns
            // false only when the receiver set Error.
            return !e.Error;
        }
	}
}
