/*
 * Sends a UI command that sets the text of a named control. The control name goes into the command
 * string and the text is the payload, so the receiver of the command makes the actual change.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class ControlSetText : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "ControlSetText"; }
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
			get { return new string[] { "ControlSetText(ControlName, Text)" }; }
		}

		public string Description => "Ändert den Text eines Controls (Textbox, Label, Button)";

		public DateTime ValidDate => dateDefault;
		#endregion

		public ControlSetText() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            string controlName = Parameter[0].ToString();
            // A null text argument is sent as an empty string instead of null.
            string text = Parameter[1] != null ? Parameter[1].ToString() : String.Empty;

            // For example, ControlSetText("lblName", 5) sends "ControlSetText(lblName)" with the
            // payload "5".
            string commandString = @"ControlSetText(" + controlName + ")";
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(commandString, text);
            SendUICommand(this, e);

            return true;
        }
	}
}
