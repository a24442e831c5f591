/*
 * Returns a text about the runtime environment that the UI supplies. The command carries no
 * payload, and the reply is read from the args' Data once SendUICommand returns.
 */
using System;

namespace WorkflowEngineNS.Functions.UICommands
{
	public class GetEnvironment : BaseFunction, IWorkflowFunction
	{
		#region Properties
		public string FunctionName
		{
			get { return "GetEnvironment"; }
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
			get { return new string[] { "GetEnvironment()" }; }
		}

		public string Description => "Gibt Informationen zur Laufzeitumgebung in einem String zurück.";

		public DateTime ValidDate => dateV0158;
		#endregion

		public GetEnvironment() : base()
		{
			SetMinMaxParameterCount(0, 0);
		}

		public object Execute(object[] Parameter)
		{
			WorkFormUICommandEventArgs e = new WorkFormUICommandEventArgs("GetEnvironment", null);
			SendUICommand(this, e);
			// ToString turns Data into text, so a non-string reply is returned in its string form.
			return e.Data.ToString();
		}
	}
}
