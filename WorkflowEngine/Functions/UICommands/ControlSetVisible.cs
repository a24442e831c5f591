/*
 * Tells the UI to show or hide a named control. The name goes into the command string, and the
 * visibility, converted to a boolean, is the payload.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class ControlSetVisible : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "ControlSetVisible"; }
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
            get { return new string[] { "ControlSetVisible(ControlName, Visible)" }; }
        }

        public string Description => "Ändert die Sichtbarkeit eines Controls";

        public DateTime ValidDate => dateV0133;
		#endregion

		public ControlSetVisible() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            string controlName = Parameter[0].ToString();
            // GetBoolean converts the script value here, so the receiver gets a Boolean payload
            // instead of the raw argument.
            Boolean visible = GetBoolean(Parameter[1]);

            // For example, ControlSetVisible("btnSave", false) sends "ControlSetVisible(btnSave)"
            // with the payload false.
            var commandString = $"ControlSetVisible({controlName})";
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs(commandString, visible);
            SendUICommand(this, e);

            // True is returned whatever the receiver did with the command, since nothing is read
            // back.
            return true;
        }
    }
}
