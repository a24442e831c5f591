/*
 * Forwards a new value for a named control to the UI as a command, with the name in the command
 * string and the value as payload.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class ControlSetValue : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "ControlSetValue"; }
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
			get { return new string[] { "ControlSetValue(ControlName, Wert)" }; }
		}

		public string Description => "Ändert den Wert eines Controls (CheckBox oder DateTimePicker)";

		public DateTime ValidDate => dateV0133;
		#endregion
		public ControlSetValue() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            string controlName = Parameter[0].ToString();
            // The value is passed without conversion, so its runtime type reaches the receiver
            // unchanged. A DateTime or a boolean stays as it is, unlike ControlSetVisible, which
            // converts first.
            object value = Parameter[1];

            var commandString = $"ControlSetValue({controlName})";
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(commandString, value);
            SendUICommand(this, e);

            // Returns true once the command is raised, and no reply is read back from the args.
            return true;
        }
    }
}
