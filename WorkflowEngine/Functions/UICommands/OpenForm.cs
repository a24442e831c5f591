/*
 * Opens another form through the UI and forwards one argument as text. The command string is the
 * bare name "OpenForm", and the argument's string form is its payload.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class OpenForm : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string FunctionName
        {
            get { return "OpenForm"; }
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
            get { return new string[] { "OpenForm(Parameter)" }; }
        }

        public string Description => "Mit diesem Befehl kann ein anderes Formular geöffnet und Parameter übergeben werden";

        public DateTime ValidDate => dateV0143;
		#endregion
		public OpenForm() : base()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // ToString turns any argument type into the text the receiver gets.
            string para = Parameter[0].ToString();

            SendUICommand(this, new WorkFormUICommandEventArgs("OpenForm", para));

            // Returns true without reading any reply from the args.
            return true;
        }
    }
}
