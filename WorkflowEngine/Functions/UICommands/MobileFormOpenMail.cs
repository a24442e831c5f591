using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	/// <summary>
	/// Opens the device's mail app through a UI command and returns the reply as a boolean.
	/// </summary>
	public class MobileFormOpenMail : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "MobileFormOpenMail"; }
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
			get { return new string[] { "MobileFormOpenMail(MailAddress)" }; }
		}

		public string Description => "Öffnet das Standard Mail App";

		public DateTime ValidDate => dateV0160;
		#endregion

		public MobileFormOpenMail() : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string mailAddress = Parameter[0].ToString();
            // The address sits inside the parentheses of the command string, and the payload is an
            // empty string.
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(string.Format("MobileFormOpenMail({0})", mailAddress), String.Empty);
            SendUICommand(this, e);
            // GetBoolean turns the reply in Data into the result.
            return GetBoolean(e.Data);
        }
    }
}
