/*
 * Asks the UI to set the text colour of a control. The command string carries the control argument
 * and the payload is the colour argument turned into text. Interpreting the colour is left to the
 * receiver, and the function always reports true.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class ControlSetTextColor : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "ControlSetTextColor"; }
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
            get { return new string[] { "ControlSetTextColor(Control, \"Color\")" }; }
        }

        public string Description => "Setzt die Farbe des Textes eines Controls";

        public DateTime ValidDate => dateDefault;
        #endregion
        public ControlSetTextColor() : base()
        {
            SetMinMaxParameterCount(2, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The control argument is inserted through its string form. For example,
            // ControlSetTextColor("txtSum", "Red") sends "ControlSetTextColor(txtSum)" with the
            // payload "Red".
            string commandString = $"ControlSetTextColor({Parameter[0]})";
            SendUICommand(this, new WorkFormUICommandEventArgs(commandString, Parameter[1].ToString()));

            return true;
        }
    }
 }
