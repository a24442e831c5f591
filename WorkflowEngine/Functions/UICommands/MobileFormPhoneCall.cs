/*
 * Starts a phone call on the device through a UI command that carries the number in its command
 * string. The reply is returned as a boolean.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class MobileFormPhoneCall : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "MobileFormPhoneCall"; }
		}

		public override bool IsUICommand
		{
			get { return true; }
		}

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public string[] Overloads
		{
			get { return new string[] { "MobileFormPhoneCall(PhoneNumber)" }; }
		}

		public string Description => "Startet einen Telefonanruf";

		public DateTime ValidDate => dateV0160;
		#endregion
		public MobileFormPhoneCall() : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The number is inserted in its ToString form. For example, the argument "123" gives
            // the command "MobileFormPhoneCall(123)" with an empty payload.
            string nr = Parameter[0].ToString();
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(string.Format("MobileFormPhoneCall({0})", nr), String.Empty);
            SendUICommand(this, e);
            // GetBoolean turns the receiver's reply in Data into the result.
            return GetBoolean(e.Data);
        }
    }
}
