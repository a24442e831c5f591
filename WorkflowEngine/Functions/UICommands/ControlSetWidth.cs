/*
 * Sends a new width for a named control to the UI. The control argument is converted to a string
 * and the width to an integer before the command is raised.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class ControlSetWidth : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "ControlSetWidth"; }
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
			get { return new string[] { "ControlSetWidth(Control, Wert)" }; }
		}

		public string Description => "Setzt die Breite des Controls neu";

		public DateTime ValidDate => dateV0155b;
		#endregion
		public ControlSetWidth() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            // Checks the argument count against the two set in the constructor before any argument
            // is read.
            CheckParameterCount(Parameter);
            string controlName = GetString(Parameter[0]);
            int width = GetInteger(Parameter[1]);

            var commandString = $"ControlSetWidth({controlName})";
            // For example, ControlSetWidth("txtName", 120) sends "ControlSetWidth(txtName)" with
            // the integer payload 120.
            SendUICommand(this, new WorkFormUICommandEventArgs(commandString, width));

            return true;
        }
    }
}
