/*
 * Asks the UI for the layout name configured on the device, using a command without arguments or
 * payload.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class GetLayoutName : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "GetLayoutName"; }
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
			get { return new string[] { "GetLayoutName()" }; }
		}

		public string Description => "Gibt den Layoutnamen, der auf dem Endgerät konfiguriert ist, zurück.";

		public DateTime ValidDate => dateV0159;
		#endregion
		public GetLayoutName() : base()
        {
            // No arguments are accepted.
            SetMinMaxParameterCount(0, 0);
        }

        public object Execute(object[] Parameter)
        {
            WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("GetLayoutName", null);
            SendUICommand(this, e);
            // ToString turns the reply in Data into the result, so the receiver has to set Data
            // before SendUICommand returns.
            return e.Data.ToString();
        }
    }
}
